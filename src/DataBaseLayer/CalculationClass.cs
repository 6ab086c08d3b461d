/*
 * Turns a table of bet entries (BetTypeId, Number, Amount) into per-number totals and XML
 * summaries. MakeCalculativeArray clears the static dictionaries and arrays, sums amounts per
 * number for bet types 1 to 5, then spreads the single and jodi totals over the numbers 00–99 in
 * cal_value and the andar/bahar totals into haruf. prepareDataTablesBetDetails reads those same
 * static dictionaries, so it shows whatever the last MakeCalculativeArray call left, and every
 * caller shares that state. The crossing helpers count or list digit pairs for one stake. The
 * open-sheet methods take per-number totals from a model, list each bet, compute a result for each
 * number 0–99 and return both lists as XML built through JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using Newtonsoft.Json;

namespace AccountingContestManagementSystem.DataBaseLayer
{
    public static class CalculationClass
    {
        /// <summary>
        /// Summed Amount per Number for bet types 1, 2 and 3. The keys are bytes, so a Number above
        /// 255 makes Convert.ToByte throw.
        /// </summary>
        static Dictionary<byte, double> singleVal = new Dictionary<byte, double>();
        static Dictionary<byte, double> andarVal = new Dictionary<byte, double>();
        static Dictionary<byte, double> baharVal = new Dictionary<byte, double>();
        /// <summary>
        /// Per-number totals for types 4 and 5, keyed by the int form of Number after
        /// MakeCalculativeArray moves a leading zero to the end.
        /// </summary>
        static Dictionary<int, double> jodiVal = new Dictionary<int, double>();
        static Dictionary<int, double> jodiCutVal = new Dictionary<int, double>();
        /// <summary>
        /// Index is the two-digit number 00–99; holds single totals plus the jodi and jodi-cut
        /// spreads.
        /// </summary>
        static double[] cal_value = new double[100];
        /// <summary>
        /// For each number, column 0 holds andar/bahar stakes times 9 and column 1 the plain
        /// stakes, both rounded to 2 places.
        /// </summary>
        static double[,] haruf = new double[100, 2];
        static double[] single = new double[100];

        #region Create Calculation Array
        /// <summary>
        /// Replaces every static field before it sums anything, so totals from an earlier call
        /// never carry over; prepareDataTablesBetDetails depends on this having run.
        /// </summary>
        public static void MakeCalculativeArray(DataTable DT_Entries)
        {
            cal_value = new double[100];
            haruf = new double[100, 2];
            single = new double[100];
            singleVal = new Dictionary<byte, double>();
            andarVal = new Dictionary<byte, double>();
            baharVal = new Dictionary<byte, double>();
            jodiVal = new Dictionary<int, double>();
            jodiCutVal = new Dictionary<int, double>();


            // Field<byte> requires the BetTypeId column to hold byte values. Repeated Numbers are
            // summed: two type-1 rows for 7 with 10 and 5 give singleVal[7] = 15.
            var BetType1 = DT_Entries.AsEnumerable().Where(r => r.Field<byte>("BetTypeId") == 1).ToList();
            foreach (var singleItems in BetType1)
            {
                if (!singleVal.ContainsKey(Convert.ToByte(singleItems["Number"])))
                {
                    singleVal.Add(Convert.ToByte(singleItems["Number"]), Convert.ToDouble(singleItems["Amount"]));
                }
                else
                {
                    singleVal[Convert.ToByte(singleItems["Number"])] += Convert.ToDouble(singleItems["Amount"]);
                }
            }

            var BetType2 = DT_Entries.AsEnumerable().Where(r => r.Field<byte>("BetTypeId") == 2).ToList();
            foreach (var andarItems in BetType2)
            {
                if (!andarVal.ContainsKey(Convert.ToByte(andarItems["Number"])))
                {
                    andarVal.Add(Convert.ToByte(andarItems["Number"]), Convert.ToDouble(andarItems["Amount"]));
                }
                else
                {
                    andarVal[Convert.ToByte(andarItems["Number"])] += Convert.ToDouble(andarItems["Amount"]);
                }
            }

            var BetType3 = DT_Entries.AsEnumerable().Where(r => r.Field<byte>("BetTypeId") == 3).ToList();
            foreach (var baharItems in BetType3)
            {
                if (!baharVal.ContainsKey(Convert.ToByte(baharItems["Number"])))
                {
                    baharVal.Add(Convert.ToByte(baharItems["Number"]), Convert.ToDouble(baharItems["Amount"]));
                }
                else
                {
                    baharVal[Convert.ToByte(baharItems["Number"])] += Convert.ToDouble(baharItems["Amount"]);
                }
            }

            var BetType4 = DT_Entries.AsEnumerable().Where(r => r.Field<byte>("BetTypeId") == 4).ToList();
            foreach (var jodiItems in BetType4)
            {

                // A leading zero moves to the end so the int key keeps the zero digit: "05"
                // becomes "50" and "0" stays "0". Replace drops every zero, so "0102" becomes
                // "120". The new text is written back into the caller's DataTable row.
                if (jodiItems["Number"].ToString()[0] == '0')
                {
                    jodiItems["Number"] = jodiItems["Number"].ToString().Replace("0", "") + "0";
                }

                if (!jodiVal.ContainsKey(Convert.ToInt32(jodiItems["Number"])))
                {
                    jodiVal.Add(Convert.ToInt32(jodiItems["Number"]), Convert.ToDouble(jodiItems["Amount"]));
                }
                else
                {
                    jodiVal[Convert.ToInt32(jodiItems["Number"])] += Convert.ToDouble(jodiItems["Amount"]);
                }
            }

            var BetType5 = DT_Entries.AsEnumerable().Where(r => r.Field<byte>("BetTypeId") == 5).ToList();
            foreach (var jodiCutItems in BetType5)
            {
                // Same leading-zero move as for jodi, so "07" is stored under 70.
                if (jodiCutItems["Number"].ToString()[0] == '0')
                {
                    jodiCutItems["Number"] = jodiCutItems["Number"].ToString().Replace("0", "") + "0";
                }

                if (!jodiCutVal.ContainsKey(Convert.ToInt32(jodiCutItems["Number"])))
                {
                    jodiCutVal.Add(Convert.ToInt32(jodiCutItems["Number"]), Convert.ToDouble(jodiCutItems["Amount"]));
                }
                else
                {
                    jodiCutVal[Convert.ToInt32(jodiCutItems["Number"])] += Convert.ToDouble(jodiCutItems["Amount"]);
                }
            }

            // Runs only after all five dictionaries are filled.
            CalculateSingleHarufValues();

        }

        /// <summary>
        /// singleCal must come first because it assigns into cal_value, while jodiCal and
        /// jodiCutCal add to it. If singleCal ran later, it would overwrite their sums for any
        /// number that also has a single bet.
        /// </summary>
        private static void CalculateSingleHarufValues()
        {
            singleCal();
            andarCal();
            baharCal();
            jodiCal();
            jodiCutCal();
        }

        /// <summary>
        /// Single keys above 99 are never copied.
        /// </summary>
        private static void singleCal()
        {
            for (byte calcu0 = 0; calcu0 < 100; calcu0++)
            {
                if (singleVal.ContainsKey(calcu0))
                {
                    cal_value[calcu0] = singleVal[calcu0];
                }
            }
        }

        /// <summary>
        /// Tens-digit bet: andar digit d touches the numbers d0 to d9. For example, andar 3 with 10
        /// adds 90 to haruf[30..39,0] and 10 to haruf[30..39,1]. Digits above 9 are ignored.
        /// </summary>
        private static void andarCal()
        {
            for (byte calcu1 = 0; calcu1 < 10; calcu1++)
            {
                double calcu5 = 0;
                double calcu3 = 0;
                if (andarVal.ContainsKey(calcu1))
                {
                    calcu5 = Math.Round(Convert.ToDouble(andarVal[calcu1]) * 9, 2);
                    calcu3 = Math.Round(Convert.ToDouble(andarVal[calcu1]), 2);

                    for (int calcu2 = 0; calcu2 < 10; calcu2++)
                    {
                        int calcu4 = Convert.ToInt32(calcu1 * 10 + calcu2);

                        haruf[calcu4, 0] = Convert.ToDouble(haruf[calcu4, 0]) + calcu5;
                        haruf[calcu4, 1] = Convert.ToDouble(haruf[calcu4, 1] + calcu3);
                    }
                }
            }
        }

        /// <summary>
        /// Units-digit bet: bahar digit d touches d, 10+d, …, 90+d. For example, bahar 3 with 10
        /// adds 90 and 10 to the numbers 3, 13, …, 93.
        /// </summary>
        private static void baharCal()
        {
            for (byte i = 0; i < 10; i++)
            {
                double calcu5 = 0;
                double calcu3 = 0;
                if (baharVal.ContainsKey(i))
                {
                    calcu5 = Math.Round(Convert.ToDouble(baharVal[i]) * 9, 2);
                    calcu3 = Math.Round(Convert.ToDouble(baharVal[i]), 2);

                    for (int j = 0; j < 10; j++)
                    {
                        int calku4 = Convert.ToInt32(i + 10 * j);

                        haruf[calku4, 0] = Convert.ToDouble(haruf[calku4, 0]) + calcu5;
                        haruf[calku4, 1] = Convert.ToDouble(haruf[calku4, 1]) + calcu3;
                    }
                }
            }
        }

        /// <summary>
        /// For each jodi key, adds its whole total to every ordered pair of its digits, including a
        /// digit paired with itself. Key 12 with 10 adds 10 to 22, 21, 12 and 11; a three-digit key
        /// reaches nine pairs.
        /// </summary>
        private static void jodiCal()
        {
            foreach (var jodiVals in jodiVal)
            {
                string amount = jodiVals.Value.ToString();
                string _number = jodiVals.Key.ToString();
                string rem = _number;
                string num1 = (Convert.ToInt32(_number) % 10).ToString();
                string num2 = "";
                int length = _number.Length;
                // Walks the digits from right to left. A key of 0 (the jodi "00") still runs once
                // and adds to 00.
                do
                {
                    num1 = (Convert.ToInt32(rem) % 10).ToString();
                    string rem2 = _number;
                    // Runs once per digit of the key, so rem2 visits each digit from the right.
                    // Zero digits inside the key still count, because the outer test only stops
                    // when rem itself is 0: for 105, rem goes 105, 10, 1.
                    for (int j = 1; j <= length; j++)
                    {
                        num2 = (Convert.ToInt32(rem2) % 10).ToString();
                        string number = num1 + num2;
                        // The amount is parsed back from its string with Convert.ToDouble, so a
                        // fractional total is kept as it is.
                        cal_value[Convert.ToInt32(number)] = Convert.ToDouble(cal_value[Convert.ToInt32(number)]) + Convert.ToDouble(amount == string.Empty ? "0" : amount);
                        rem2 = (Convert.ToInt32(rem2) / 10).ToString();
                    }
                    rem = (Convert.ToInt32(rem) / 10).ToString();
                } while (Convert.ToInt32(rem) != 0);


            }
        }

        /// <summary>
        /// Uses the same digit-pair walk as jodiCal, but skips pairs of equal digits, and key 0
        /// adds nothing because the while test comes first. Key 12 with 10 reaches only 21 and 12.
        /// In key 112 each repeated digit is walked separately, so 21 and 12 gain 20 apiece.
        /// </summary>
        private static void jodiCutCal()
        {
            foreach (var jodiCutVals in jodiCutVal)
            {
                string amount = jodiCutVals.Value.ToString();
                string _number = jodiCutVals.Key.ToString();
                string rem = _number;
                string num1 = (Convert.ToInt32(_number) % 10).ToString();
                string num2 = "";
                int length = _number.Length;
                while (Convert.ToInt32(rem) != 0)
                {
                    num1 = (Convert.ToInt32(rem) % 10).ToString();
                    string rem2 = _number;
                    for (int j = 1; j <= length; j++)
                    {
                        num2 = (Convert.ToInt32(rem2) % 10).ToString();
                        string number = num1 + num2;
                        if (num1 != num2)
                        {
                            cal_value[Convert.ToInt32(number)] = Convert.ToDouble(cal_value[Convert.ToInt32(number)]) + Convert.ToDouble(amount == string.Empty ? "0" : amount);
                        }
                        rem2 = (Convert.ToInt32(rem2) / 10).ToString();
                    }
                    rem = (Convert.ToInt32(rem) / 10).ToString();
                }


            }
        }
        #endregion

        /// <summary>
        /// Lists the totals from the last MakeCalculativeArray call as string rows of TypeID,
        /// Number and Bet, types 1 to 5 in that order. Before any such call, the table has columns
        /// but no rows.
        /// </summary>
        public static DataTable prepareDataTablesBetDetails()
        {
            DataTable DT_BetDetailsDataTable = new DataTable();
            DT_BetDetailsDataTable.TableName = "BetDetails";
            DT_BetDetailsDataTable.Columns.Add("TypeID", typeof(string));
            DT_BetDetailsDataTable.Columns.Add("Number", typeof(string));
            DT_BetDetailsDataTable.Columns.Add("Bet", typeof(string));

            foreach (var item in singleVal)
            {
                // Single number 0 is written as 100.
                if (item.Key == 0)
                {
                    DT_BetDetailsDataTable.Rows.Add("1", 100, item.Value);
                }
                else
                {
                    DT_BetDetailsDataTable.Rows.Add("1", item.Key, item.Value);
                }
            }


            foreach (var item in andarVal)
            {
                DT_BetDetailsDataTable.Rows.Add("2", item.Key, item.Value);
            }

            foreach (var item in baharVal)
            {
                DT_BetDetailsDataTable.Rows.Add("3", item.Key, item.Value);
            }

            // Jodi keys appear in their stored form, so an entry "05" shows as 50.
            foreach (var item in jodiVal)
            {
                DT_BetDetailsDataTable.Rows.Add("4", item.Key, item.Value);
            }

            foreach (var item in jodiCutVal)
            {
                DT_BetDetailsDataTable.Rows.Add("5", item.Key, item.Value);
            }


            return DT_BetDetailsDataTable;

        }

        /// <summary>
        /// Crosses each character of Andar with each of Bahar into a two-character Number, one row
        /// per pair at the same Amount. "12" and "34" with 5 give 13, 14, 23 and 24, with
        /// TotalAmount 20. An empty side yields no rows and 0. Characters are not checked to be
        /// digits, and repeated ones give repeated rows.
        /// </summary>
        public static Crossing calculateAmountCrossingAndValues(string Andar, string Bahar, int Amount)
        {
            int calc = 0;
            DataTable DT_Crossing = new DataTable();
            DT_Crossing.Columns.Add("Number", typeof(string));
            DT_Crossing.Columns.Add("Amount", typeof(string));
            foreach (var numberA in Andar)
            {
                foreach (var numberB in Bahar)
                {
                    DT_Crossing.Rows.Add(numberA.ToString() + numberB.ToString(), Amount);
                }
            }

            foreach (System.Data.DataRow crossingItems in DT_Crossing.Rows)
            {
                calc += Convert.ToInt32(crossingItems["Amount"]);
            }
            return new Crossing() { CrossingTable = DT_Crossing, TotalAmount = calc };
        }

        /// <summary>
        /// Counts the stake without building rows: Amount times the number of character pairs,
        /// minus the equal-character pairs when IsJodicut. "12", "23" and 10 give 40, or 30 with
        /// IsJodicut because the pair 2,2 is dropped.
        /// </summary>
        public static int calculateAmountCrossing(string Andar, string Bahar, int Amount, bool IsJodicut)
        {
            int calc = 0;
            if (!IsJodicut)
            {
                foreach (var numberA in Andar)
                {
                    foreach (var numberB in Bahar)
                    {
                        calc = calc + Amount;
                    }
                }
            }
            else
            {
                foreach (var numberA in Andar)
                {
                    foreach (var numberB in Bahar)
                    {
                        if (numberA != numberB)
                        {
                            calc = calc + Amount;
                        }
                    }
                }
            }


            return calc;

        }


        #region Open Sheet For Desktop Software

        /// <summary>
        /// Desktop open-sheet summary: lists the bets as BetDetails and computes a result for each
        /// number 0 to 99, tagging every object with IsDenaWork.
        /// </summary>
        public static string CalculationBetValuesOpenSheet(CalculationDetailsParamModelOpenSheet model, bool IsDenaWork)
        {
            List<BetDetails> BetDetailsList = new List<BetDetails>();

            foreach (var item in model.SingleBetValues)
            {
                BetDetails obj = new BetDetails();
                // Only positive single totals are listed.
                if (item.Value > 0)
                {
                    obj.TypeID = 1;
                    obj.Bet = item.Value;
                    obj.Number = item.Key;
                    obj.IsDenaWork = IsDenaWork;
                    BetDetailsList.Add(obj);
                }
            }

            // Haruf Andar Bahar
            Dictionary<byte, double> AndarBetValues = new Dictionary<byte, double>();
            Dictionary<byte, double> BaharBetValues = new Dictionary<byte, double>();
            // Each call needs a fresh, empty dictionary, because HarufAndarBaharBetDetails adds
            // keys 0 to 9 itself.
            HarufAndarBaharBetDetails(AndarBetValues, model.DT_Entries, 2);
            HarufAndarBaharBetDetails(BaharBetValues, model.DT_Entries, 3);


            for (byte i = 0; i < AndarBetValues.Count; i++)
            {
                if (AndarBetValues[i] != 0)
                {
                    BetDetails obj = new BetDetails();
                    obj.TypeID = 2;
                    obj.Number = i;
                    obj.Bet = AndarBetValues[i];
                    obj.IsDenaWork = IsDenaWork;
                    BetDetailsList.Add(obj);
                }
            }
            for (byte i = 0; i < BaharBetValues.Count; i++)
            {
                if (BaharBetValues[i] != 0)
                {
                    BetDetails obj = new BetDetails();
                    obj.TypeID = 3;
                    obj.Number = i;
                    obj.Bet = BaharBetValues[i];
                    obj.IsDenaWork = IsDenaWork;
                    BetDetailsList.Add(obj);
                }
            }



            // Jodi, Jodicut, Crossing
            foreach (DataRow dRow in model.DT_Entries.Rows)
            {
                BetDetails obj = new BetDetails();
                obj.TypeID = Convert.ToByte(dRow["BetTypeID"]);


                // Crossing rows hold text like "12x34". It is upper-cased so either x splits it,
                // with the left side going to Number and the right to NumberC. Type 4 and 5
                // Numbers must parse as int. Types 1 to 3 were already listed above and are passed
                // over here.
                if (obj.TypeID == 6 || obj.TypeID == 7)
                {
                    obj.Number = Convert.ToInt32(dRow["Number"].ToString().ToUpper().Split('X').ElementAt(0).Trim());
                    obj.NumberC = Convert.ToInt32(dRow["Number"].ToString().ToUpper().Split('X').ElementAt(1).Trim());
                    obj.Bet = Convert.ToDouble(dRow["Amount"]);
                    obj.IsDenaWork = IsDenaWork;
                    BetDetailsList.Add(obj);
                }
                else if (obj.TypeID == 4 || obj.TypeID == 5)
                {
                    obj.Number = Convert.ToInt32(dRow["Number"]);
                    obj.Bet = Convert.ToDouble(dRow["Amount"]);
                    obj.IsDenaWork = IsDenaWork;
                    BetDetailsList.Add(obj);
                }
            }




            List<CalculationDetails> CalculationDetaillsList = new List<CalculationDetails>();
            for (byte j = 0; j < 100; j++)
            {
                CalculationDetails objs = new CalculationDetails();
                // The model's per-number collections are read at every number from 0 to 99, so
                // each needs a value for all 100.
                double TotalHundred = model.SingleBetValues[j] + model.JodiBetValues[j] + model.JodiCutBetValues[j] + model.CrossingBetValues[j];
                // Result = TotalBet − (TotalHundred × multiple + commission% of TotalBet + (andar
                // + bahar haruf) × MultipleHaruf). For example, TotalBet 1000, TotalHundred 5,
                // multiple 90, commission 10, andar 2, bahar 0 and MultipleHaruf 9 give 1000 −
                // (450 + 100 + 18) = 432.
                double arg3 = (model.TotalBet) - ((TotalHundred * (model.multiple)) + (model.TotalBet) * ((Convert.ToDouble(model.commission) / 100)) + (model.HarufBaharBetValues[j] * model.MultipleHaruf) + (model.HarufAndarBetValues[j] * model.MultipleHaruf));

                double arg3_without_basis = arg3;
                // basis is a percentage taken off the result, so with basis 5, 432 becomes 410.4.
                // The pre-basis value is kept separately.
                arg3 = arg3 - (arg3 * (Convert.ToDouble(model.basis) / 100));

                // Both values flip sign, so 432 and 410.4 become −432 and −410.4.
                if (IsDenaWork)
                {
                    arg3_without_basis = -arg3_without_basis;
                    arg3 = -arg3;
                }

                objs.Number = j;
                objs.SingleBetValue = model.SingleBetValues[j];
                objs.HarufAndarBetValue = model.HarufAndarBetValues[j];
                objs.HarufBaharBetValue = model.HarufBaharBetValues[j];
                objs.CrossingBetValue = model.CrossingBetValues[j];
                objs.JodiBetValue = model.JodiBetValues[j];
                objs.JodiCutBetValue = model.JodiCutBetValues[j];
                objs.TotalBetValue = model.TotalBet;
                objs.TotalCalculativeValue = arg3;
                objs.TotalCalculativeValueWithoutBasis = arg3_without_basis;
                objs.EntryNumber = 1;
                objs.IsDenaWork = IsDenaWork;
                CalculationDetaillsList.Add(objs);

            }

            var rootObject = new Dictionary<string, object>();
            rootObject.Add("BetDetailsList", BetDetailsList);
            rootObject.Add("CalculationDetaillsList", CalculationDetaillsList);
            // Newtonsoft turns the dictionary into JSON and then into XML under RootNode. Each
            // list item becomes a repeated element named after its dictionary key, spelling
            // included, so readers of the XML depend on those two keys.
            string XMLString = JsonConvert.DeserializeXmlNode(JsonConvert.SerializeObject(rootObject), "RootNode").OuterXml;
            return XMLString;

        }


        /// <summary>
        /// Seeds keys 0 to 9 with zero, so the passed dictionary must be empty or Add throws. It
        /// then sums Amount per Number for rows of the given bet type. A Number outside 0 to 9 is
        /// not a key, so the += throws. The dictionary is filled in place and also returned.
        /// </summary>
        public static Dictionary<byte, double> HarufAndarBaharBetDetails(Dictionary<byte, double> BetValues, DataTable DT_Entries, byte BetType)
        {
            DataView Dataview = new DataView(DT_Entries);
            Dataview.RowFilter = "BetTypeId = " + BetType;

            for (byte i = 0; i < 10; i++)
            {
                BetValues.Add(i, 0);
            }

            for (int i = 0; i < Dataview.Count; i++)
            {
                BetValues[Convert.ToByte(Dataview[i]["Number"])] += Convert.ToDouble(Dataview[i]["Amount"]);
            }


            return BetValues;
        }

        /// <summary>
        /// Spreads the entries of one bet type over the numbers 0 to 99 and adds them onto
        /// BetValues, so calls for several types can share one dictionary. An empty dictionary is
        /// first seeded with 100 zero keys.
        /// </summary>
        public static Dictionary<byte, double> JodiJodiCutCrossing(DataTable JodiJodiCutCrossing, Dictionary<byte, double> BetValues, byte BetType)
        {
            if (BetValues.Count <= 0)
            {
                for (byte i = 0; i < 100; i++)
                {
                    BetValues.Add(i, 0);
                }
            }

            DataView DV_JodiCrossing = new DataView(JodiJodiCutCrossing);
            DV_JodiCrossing.RowFilter = "BetTypeId = " + BetType;

            switch (BetType)
            {
                case 1:
                    for (short i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        BetValues[Convert.ToByte(DV_JodiCrossing[i]["Number"])] += Convert.ToDouble(DV_JodiCrossing[i]["Amount"]);
                    }
                    break;
                // Andar digit d: a tenth of the stake, rounded to 2 places before dividing, goes
                // to each of d0 to d9, so andar 4 with 50 adds 5 to 40–49. A digit above 9 reaches
                // keys past 99 and throws.
                case 2:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        for (byte j = 0; j < 10; j++)
                        {
                            BetValues[Convert.ToByte(Convert.ToByte(DV_JodiCrossing[i]["Number"]) * 10 + j)] = (BetValues[Convert.ToByte(Convert.ToByte(DV_JodiCrossing[i]["Number"]) * 10 + j)] + (Math.Round(Convert.ToDouble(DV_JodiCrossing[i]["Amount"]), 2) / 10));
                        }
                    }
                    break;
                // Bahar digit d: the same tenth goes to d, 10+d, …, 90+d.
                case 3:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        for (byte j = 0; j < 10; j++)
                        {
                            BetValues[Convert.ToByte(Convert.ToByte(DV_JodiCrossing[i]["Number"]) + 10 * j)] = (BetValues[Convert.ToByte(Convert.ToByte(DV_JodiCrossing[i]["Number"]) + 10 * j)] + (Math.Round(Convert.ToDouble(DV_JodiCrossing[i]["Amount"]), 2) / 10));
                        }
                    }
                    break;
                // Every ordered pair of the characters of Number, including a character with
                // itself: "12" adds the stake to 11, 12, 21 and 22. The text is used as it is, so
                // "05" reaches 00, 05, 50 and 55.
                case 4:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        foreach (var numberA in DV_JodiCrossing[i]["Number"].ToString())
                        {
                            foreach (var numberB in DV_JodiCrossing[i]["Number"].ToString())
                            {
                                BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] = (BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] + Convert.ToDouble(DV_JodiCrossing[i]["Amount"]));
                            }
                        }
                    }
                    break;
                // Like type 4, but equal characters are skipped: "12" reaches 12 and 21. In "112"
                // each 1 pairs with the 2, so 12 and 21 gain twice the stake.
                case 5:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        foreach (var numberA in DV_JodiCrossing[i]["Number"].ToString())
                        {
                            foreach (var numberB in DV_JodiCrossing[i]["Number"].ToString())
                            {
                                if (numberA.ToString() != numberB.ToString())
                                {
                                    BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] = (BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] + Convert.ToDouble(DV_JodiCrossing[i]["Amount"]));
                                }
                            }
                        }
                    }
                    break;
                // Crossing "AxB": each character left of the X is paired with each character right
                // of it, so "12x34" with 5 adds 5 to 13, 14, 23 and 24. Type 7 below drops pairs
                // of equal digits.
                case 6:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        foreach (var numberA in DV_JodiCrossing[i]["Number"].ToString().ToUpper().Split('X').ElementAt(0).Trim())
                        {
                            foreach (var numberB in DV_JodiCrossing[i]["Number"].ToString().ToUpper().Split('X').ElementAt(1).Trim())
                            {
                                BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] = (BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] + Convert.ToDouble(DV_JodiCrossing[i]["Amount"]));
                            }
                        }
                    }
                    break;
                case 7:
                    for (int i = 0; i < DV_JodiCrossing.Count; i++)
                    {
                        foreach (var numberA in DV_JodiCrossing[i]["Number"].ToString().ToUpper().Split('X').ElementAt(0).Trim())
                        {
                            foreach (var numberB in DV_JodiCrossing[i]["Number"].ToString().ToUpper().Split('X').ElementAt(1).Trim())
                            {
                                if (numberA.ToString() != numberB.ToString())
                                {
                                    BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] = (BetValues[Convert.ToByte(numberA.ToString() + numberB.ToString())] + Convert.ToDouble(DV_JodiCrossing[i]["Amount"]));
                                }
                            }
                        }
                    }
                    break;

            }
            return BetValues;
        }
        #endregion

        /// <summary>
        /// Variant without IsDenaWork: it lists type-6 crossings but not type 7, and its result
        /// formula differs.
        /// </summary>
        public static string CalculationBetValuesOpenSheet(CalculationDetailsParamModelOpenSheet model)
        {
            List<BetDetails> BetDetailsList = new List<BetDetails>();

            foreach (var item in model.SingleBetValues)
            {
                BetDetails obj = new BetDetails();
                if (item.Value > 0)
                {
                    obj.TypeID = 1;
                    obj.Bet = item.Value;
                    obj.Number = item.Key;
                    BetDetailsList.Add(obj);
                }
            }

            // Haruf Andar Bahar
            Dictionary<byte, double> AndarBetValues = new Dictionary<byte, double>();
            Dictionary<byte, double> BaharBetValues = new Dictionary<byte, double>();
            HarufAndarBaharBetDetails(AndarBetValues, model.DT_Entries, 2);
            HarufAndarBaharBetDetails(BaharBetValues, model.DT_Entries, 3);


            for (byte i = 0; i < AndarBetValues.Count; i++)
            {
                if (AndarBetValues[i] != 0)
                {
                    BetDetails obj = new BetDetails();
                    obj.TypeID = 2;
                    obj.Number = i;
                    obj.Bet = AndarBetValues[i];
                    BetDetailsList.Add(obj);
                }
            }
            for (byte i = 0; i < BaharBetValues.Count; i++)
            {
                if (BaharBetValues[i] != 0)
                {
                    BetDetails obj = new BetDetails();
                    obj.TypeID = 3;
                    obj.Number = i;
                    obj.Bet = BaharBetValues[i];
                    BetDetailsList.Add(obj);
                }
            }

            // Jodi, Jodicut, Crossing
            foreach (DataRow dRow in model.DT_Entries.Rows)
            {
                BetDetails obj = new BetDetails();
                obj.TypeID = Convert.ToByte(dRow["BetTypeID"]);


                if (obj.TypeID == 6)
                {
                    // The text is not upper-cased here, so only an uppercase X splits it; "12x34"
                    // has no second part and ElementAt(1) throws.
                    obj.Number = Convert.ToInt32(dRow["Number"].ToString().Split('X').ElementAt(0).Trim());
                    obj.NumberC = Convert.ToInt32(dRow["Number"].ToString().Split('X').ElementAt(1).Trim());
                    obj.Bet = Convert.ToDouble(dRow["Amount"]);
                    BetDetailsList.Add(obj);
                }
                else if (obj.TypeID == 4 || obj.TypeID == 5)
                {
                    obj.Number = Convert.ToInt32(dRow["Number"]);
                    obj.Bet = Convert.ToDouble(dRow["Amount"]);
                    BetDetailsList.Add(obj);
                }
            }




            List<CalculationDetails> CalculationDetaillsList = new List<CalculationDetails>();
            for (byte j = 0; j < 100; j++)
            {
                CalculationDetails objs = new CalculationDetails();
                // Andar haruf is counted in TotalHundred here, so it is multiplied by
                // model.multiple instead of a haruf multiple.
                double TotalHundred = model.SingleBetValues[j] + model.HarufAndarBetValues[j] + model.JodiBetValues[j] + model.JodiCutBetValues[j] + model.CrossingBetValues[j];

                // Bahar haruf is weighted by a fixed 90. For example, TotalBet 1000, TotalHundred
                // 5, multiple 90, commission 10 and bahar 1 give 1000 − (450 + 100 + 90) = 360,
                // and basis 5 then gives 342. The sign is never flipped.
                double arg2 = model.TotalBet - ((TotalHundred) * (model.multiple) + (model.TotalBet) * ((Convert.ToDouble(model.commission) / 100)) + (model.HarufBaharBetValues[j] * 90));

                double arg3_without_basis = arg2;
                arg2 = arg2 - (arg2 * (Convert.ToDouble(model.basis) / 100));

                objs.Number = j;
                objs.SingleBetValue = model.SingleBetValues[j];
                objs.HarufAndarBetValue = model.HarufAndarBetValues[j];
                objs.HarufBaharBetValue = model.HarufBaharBetValues[j];
                objs.CrossingBetValue = model.CrossingBetValues[j];
                objs.JodiBetValue = model.JodiBetValues[j];
                objs.JodiCutBetValue = model.JodiCutBetValues[j];
                objs.TotalBetValue = model.TotalBet;
                objs.TotalCalculativeValue = arg2;
                objs.TotalCalculativeValueWithoutBasis = arg3_without_basis;
                objs.EntryNumber = 1;

                CalculationDetaillsList.Add(objs);

            }

            var rootObject = new Dictionary<string, object>();
            rootObject.Add("BetDetailsList", BetDetailsList);
            rootObject.Add("CalculationDetaillsList", CalculationDetaillsList);
            // Same JSON-to-XML shape as the desktop overload.
            string XMLString = JsonConvert.DeserializeXmlNode(JsonConvert.SerializeObject(rootObject), "RootNode").OuterXml;
            return XMLString;

        }
    }
}
