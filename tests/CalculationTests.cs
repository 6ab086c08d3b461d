/*
 * Builds a small bet table and runs it through the same steps the entry screens use. The table is
 * split by bet type into dictionaries, those and the table fill the calculation model, and the XML
 * string the calculation returns is parsed. The tests then read the per-number exposure and the
 * merged bet list back out of that XML and check them against figures worked out by hand.
 * CalculationBetValuesOpenSheet is the only call a test checks beyond calculateAmountCrossing and
 * calculateAmountCrossingAndValues, which are tested directly.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using AccountingContestManagementSystem.DataBaseLayer;
using Xunit;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;

namespace AccountingContestManagementSystem.Tests
{
    /// <summary>
    /// The sheet calculation as the entry screens run it (gameDealer submit): DT_Entries, the seven
    /// JodiJodiCutCrossing calls, the model, then CalculationBetValuesOpenSheet(model, false).
    /// Expected figures are worked out by hand: exposure on a number = total bet − commission on
    /// the total − multiple × (single + jodi + jodi cut + crossing bets on it) − haruf multiple ×
    /// (andar + bahar bets covering it), then reduced by basis %.
    /// </summary>
    public class CalculationTests
    {
        /// <summary>
        /// Each entry becomes one row of Number, Amount and BetTypeId, and the bet types 1 to 7
        /// line up with the seven JodiJodiCutCrossing calls below.
        /// </summary>
        static XElement Sheet(double total, byte multiple, byte commission, byte basis, float harufMultiple,
            params (string Number, double Amount, byte Type)[] entries)
        {
            var dt = new DataTable();
            dt.Columns.Add("Number", typeof(string));
            dt.Columns.Add("Amount", typeof(double));
            dt.Columns.Add("BetTypeId", typeof(byte));
            foreach (var e in entries) dt.Rows.Add(e.Number, e.Amount, e.Type);

            var single = new Dictionary<byte, double>(); var andar = new Dictionary<byte, double>();
            var bahar = new Dictionary<byte, double>(); var jodi = new Dictionary<byte, double>();
            var jodiCut = new Dictionary<byte, double>(); var crossing = new Dictionary<byte, double>();
            // Types 6 and 7 both fill the crossing dictionary, so crossing and crossing-cut bets
            // land together in CrossingBetValues. In the crossing test, 13 and 23 carry 10 + 5 =
            // 15 from both entries.
            CalculationClass.JodiJodiCutCrossing(dt, single, 1);
            CalculationClass.JodiJodiCutCrossing(dt, andar, 2);
            CalculationClass.JodiJodiCutCrossing(dt, bahar, 3);
            CalculationClass.JodiJodiCutCrossing(dt, jodi, 4);
            CalculationClass.JodiJodiCutCrossing(dt, jodiCut, 5);
            CalculationClass.JodiJodiCutCrossing(dt, crossing, 6);
            CalculationClass.JodiJodiCutCrossing(dt, crossing, 7);

            // harufMultiple is multiplied by ten before it reaches the model, so a test passes the
            // paying factor itself (9.5) and expects bet × 9.5 against every covered number.
            var model = new CalculationDetailsParamModelOpenSheet
            {
                SingleBetValues = single, HarufAndarBetValues = andar, HarufBaharBetValues = bahar,
                JodiBetValues = jodi, JodiCutBetValues = jodiCut, CrossingBetValues = crossing,
                DT_Entries = dt, multiple = multiple, MultipleHaruf = harufMultiple * 10,
                commission = commission, basis = basis, TotalBet = total,
            };
            // The calculation answers with an XML string, and XElement.Parse throws if it is not
            // well formed, which fails the test.
            return XElement.Parse(CalculationClass.CalculationBetValuesOpenSheet(model, false));
        }

        /// <summary>
        /// Single throws unless exactly one CalculationDetaillsList element has the number. The
        /// field is parsed with the invariant culture, so 85.5 reads the same whatever the
        /// machine's locale.
        /// </summary>
        static double Value(XElement sheet, int number, string field = "TotalCalculativeValue") =>
            double.Parse(sheet.Elements("CalculationDetaillsList")
                .Single(c => (int)c.Element("Number") == number).Element(field).Value, CultureInfo.InvariantCulture);

        /// <summary>
        /// Compares doubles exactly, which holds because every expected figure here is a whole or
        /// half number, e.g. 72 − 20 × 9.5 = −118. The message names the first number that differs.
        /// </summary>
        static void AssertExposure(XElement sheet, double expected, params int[] numbers)
        {
            foreach (int n in numbers) Assert.True(expected == Value(sheet, n), $"number {n}: expected {expected}, got {Value(sheet, n)}");
        }

        /// <summary>TypeID|Number|NumberC|Bet of each BetDetailsList element, in order.</summary>
        static string[] Bets(XElement sheet) => sheet.Elements("BetDetailsList")
            .Select(b => $"{b.Element("TypeID").Value}|{b.Element("Number").Value}|{b.Element("NumberC").Value}|{b.Element("Bet").Value}")
            .ToArray();

        /// <summary>
        /// Bets shows the two 07 rows merged into one bet of 75 and the list ordered by number (0
        /// before 7), not by entry order. 70 and 99, which carry no bet, keep the bare total 85.
        /// </summary>
        [Fact]
        public void SingleNumbersArePaidAtTheMultipleAndRepeatsAreSummed()
        {
            // 07 twice (50 + 25 = 75) and 00 at 10; total 85, multiple 90, no commission.
            var sheet = Sheet(85, 90, 0, 0, 9, ("07", 50, 1), ("07", 25, 1), ("00", 10, 1));

            AssertExposure(sheet, 85 - 75 * 90, 7);
            AssertExposure(sheet, 85 - 10 * 90, 0);
            AssertExposure(sheet, 85, 70, 99);
            Assert.Equal(new[] { "1|0||10", "1|7||75" }, Bets(sheet));
        }

        [Fact]
        public void HarufAndarCoversTheFirstDigitAndBaharTheSecond()
        {
            // The spec's sheet: 07=50, andar 3=20, bahar 5=10; multiple 90, commission 10, total 80;
            // haruf pays 9.5 times (the screens pass it ×10, spread over 10 numbers at bet/10).
            var sheet = Sheet(80, 90, 10, 0, 9.5f, ("07", 50, 1), ("3", 20, 2), ("5", 10, 3));

            AssertExposure(sheet, 72, 0, 53);                       // 80 − 8 commission
            AssertExposure(sheet, 72 - 20 * 9.5, 30, 34, 39);       // andar 3: 30..39
            AssertExposure(sheet, 72 - 10 * 9.5, 5, 45, 95);        // bahar 5: 05..95
            AssertExposure(sheet, 72 - 20 * 9.5 - 10 * 9.5, 35);    // both
            AssertExposure(sheet, 72 - 50 * 90, 7);
            // TotalBetValue is the total before commission, 80, not the 72 left after it.
            Assert.Equal(80, Value(sheet, 0, "TotalBetValue"));
            Assert.Equal(new[] { "1|7||50", "2|3||20", "3|5||10" }, Bets(sheet));
        }

        [Fact]
        public void JodiCoversEveryPairOfItsDigits()
        {
            // Jodi 123 at 10 covers 11,12,13,21,22,23,31,32,33: 9 numbers, total 90.
            var sheet = Sheet(90, 90, 0, 0, 9, ("123", 10, 4));

            AssertExposure(sheet, 90 - 10 * 90, 11, 12, 13, 21, 22, 23, 31, 32, 33);
            // 0, 14, 41 and 44 each hold a digit outside 1–3, so only the total 90 stands against
            // them.
            AssertExposure(sheet, 90, 0, 14, 41, 44);
            Assert.Equal(new[] { "4|123||10" }, Bets(sheet));
        }

        [Fact]
        public void JodiCutLeavesOutTheDoubles()
        {
            // Jodi cut 123 at 10 covers 12,13,21,23,31,32: 6 numbers, total 60.
            var sheet = Sheet(60, 90, 0, 0, 9, ("123", 10, 5));

            AssertExposure(sheet, 60 - 10 * 90, 12, 13, 21, 23, 31, 32);
            // The doubles 11, 22 and 33 fall out of a cut, and 14 was never covered, so all four
            // keep the plain total 60.
            AssertExposure(sheet, 60, 11, 22, 33, 14);
            Assert.Equal(new[] { "5|123||10" }, Bets(sheet));
        }

        [Fact]
        public void CrossingPopUpCountsAndarTimesBaharPairs()
        {
            // The amount is the number of andar × bahar digit pairs times the bet: 2 × 2 × 10 = 40
            // even when a digit repeats, as in 12 and 23. With cut set to true the double 22 drops
            // out, leaving 3 × 10 = 30.
            Assert.Equal(40, CalculationClass.calculateAmountCrossing("12", "34", 10, false));
            Assert.Equal(40, CalculationClass.calculateAmountCrossing("12", "23", 10, false));
            Assert.Equal(30, CalculationClass.calculateAmountCrossing("12", "23", 10, true)); // 22 cut

            // The numbers are sorted before comparing, since the test does not fix the order of
            // the table's rows.
            var crossing = CalculationClass.calculateAmountCrossingAndValues("12", "34", 10);
            Assert.Equal(40, crossing.TotalAmount);
            Assert.Equal(new[] { "13", "14", "23", "24" },
                crossing.CrossingTable.AsEnumerable().Select(r => r.Field<string>("Number")).OrderBy(n => n));
        }

        [Fact]
        public void CrossingEntriesCoverAndarByBaharOnly()
        {
            // Crossing 12X34 at 10 (13,14,23,24 = 40) and crossing cut 12X23 at 5 (12,13,23 = 15); total 55.
            var sheet = Sheet(55, 90, 0, 0, 9, ("12X34", 10, 6), ("12X23", 5, 7));

            AssertExposure(sheet, 55 - 10 * 90, 14, 24);
            AssertExposure(sheet, 55 - 15 * 90, 13, 23);        // both entries
            AssertExposure(sheet, 55 - 5 * 90, 12);
            AssertExposure(sheet, 55, 22, 31, 32, 43);          // cut double, reversed pairs
            // Crossing bets keep the andar digits in Number and the bahar digits in NumberC, while
            // the other types leave NumberC empty.
            Assert.Equal(new[] { "6|12|34|10", "7|12|23|5" }, Bets(sheet));
        }

        [Fact]
        public void CommissionComesOffTheTotalAndBasisScalesTheExposure()
        {
            // 07=50; total 100, multiple 90, commission 10, basis 5.
            var sheet = Sheet(100, 90, 10, 5, 9, ("07", 50, 1));

            // A sheet holds one detail element per number from 00 to 99, 100 in all.
            Assert.Equal(100, sheet.Elements("CalculationDetaillsList").Count());
            Assert.Equal(100, Value(sheet, 0, "TotalBetValue"));
            Assert.Equal(90, Value(sheet, 0, "TotalCalculativeValueWithoutBasis"));    // 100 − 10
            Assert.Equal(85.5, Value(sheet, 0));                                       // 90 − 5%
            Assert.Equal(-4410, Value(sheet, 7, "TotalCalculativeValueWithoutBasis")); // 100 − 10 − 4500
            Assert.Equal(-4189.5, Value(sheet, 7));                                    // −4410 − 5%
        }
    }
}
