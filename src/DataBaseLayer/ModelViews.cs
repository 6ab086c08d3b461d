/*
 * Plain data-carrying types, nested inside ModelViews, that other layers fill and read; they hold
 * no logic, validation or defaults beyond the language's own. Values move between them by copying
 * properties, and matching names do not mean matching types: Basis, multiple and commission are
 * byte in several models but int in CutDealerDetails, and MultipleHaruf is long in one model and
 * float in another. Several ledger and cut-point models keep amounts as strings, so callers format
 * and parse them at the edges.
 */
using System.Collections.Generic;

namespace AccountingContestManagementSystem.DataBaseLayer
{
    public class ModelViews
    {
        public class UserInformation
        {
            public string UserId { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// Bundles per-bet settings with the account's credit and blocking flags; the byte fields
        /// Basis, Multiple and commission hold only 0–255.
        /// </summary>
        public class RemainingTimeBasisMultipleHarufMultiple
        {
            public int FK_BetId { get; set; }
            public string RemainingTime { get; set; }
            public byte Basis { get; set; }
            public byte Multiple { get; set; }
            public long MultipleHaruf { get; set; }
            public byte commission { get; set; }
            public bool IsAssigendForContest { get; set; }
            public bool IsCreditUnlimited { get; set; }
            public int BalanceCreditPoints { get; set; }
            public bool IsBlockingActiveClient { get; set; }
            public bool IsBlockingActive { get; set; }
        }

        /// <summary>
        /// Counterpart of the model above that uses Multiplier and MultiplierHaruf in place of
        /// Multiple and MultipleHaruf and has no credit fields, so copying between the two must map
        /// those names by hand.
        /// </summary>
        public class RemainingTimeBasisMultipleHarufMultipleClient
        {
            public string RemainingTime { get; set; }
            public byte Basis { get; set; }
            public byte Multiplier { get; set; }
            public long MultiplierHaruf { get; set; }
            public byte commission { get; set; }
            public bool IsBlockingActiveClient { get; set; }
            public bool IsAssigendForContest { get; set; }
        }

        /// <summary>
        /// Every column is a string, so numeric totals such as total_bet and profit arrive already
        /// formatted and must be parsed before any arithmetic.
        /// </summary>
        public class DealerLedger
        {
            public string draw_name { get; set; }
            public string total_bet { get; set; }
            public string k_single { get; set; }
            public string haruf { get; set; }
            public string profit { get; set; }
            public string basis { get; set; }
            public string Result { get; set; }
        }

        public class BetDetails
        {
            public byte TypeID { get; set; }

            public int Number { get; set; }

            /// <summary>
            /// NumberC, entry_no and IsDenaWork are nullable, so a bet row can leave them unset;
            /// readers must handle null rather than assume zero or false.
            /// </summary>
            public int? NumberC { get; set; }

            public double Bet { get; set; }

            public byte? entry_no { get; set; }

            public bool? IsDenaWork { get; set; }
        }

        public class CalculationDetailsParamModelOpenSheet
        {
            /// <summary>
            /// Each dictionary is keyed by a byte number and may lack keys; reading a missing key
            /// through the indexer throws KeyNotFoundException, so lookups need TryGetValue or
            /// ContainsKey.
            /// </summary>
            public Dictionary<byte, double> SingleBetValues { get; set; }
            public Dictionary<byte, double> HarufAndarBetValues { get; set; }
            public Dictionary<byte, double> HarufBaharBetValues { get; set; }
            public Dictionary<byte, double> JodiBetValues { get; set; }
            public Dictionary<byte, double> JodiCutBetValues { get; set; }
            public Dictionary<byte, double> CrossingBetValues { get; set; }
            public System.Data.DataTable DT_Entries { get; set; }
            public byte multiple { get; set; }
            public byte commission { get; set; }
            public float MultipleHaruf { get; set; }
            public byte basis { get; set; }
            public double TotalBet{ get; set; }
            public bool IsDenaWork { get; set; }
        }

        public class CalculationDetails
        {
            public byte Number { get; set; }
            public double SingleBetValue { get; set; }
            public double HarufAndarBetValue { get; set; }
            public double HarufBaharBetValue { get; set; }
            public double CrossingBetValue { get; set; }
            public double JodiBetValue { get; set; }
            public double JodiCutBetValue { get; set; }
            public double TotalBetValue { get; set; }
            /// <summary>
            /// Both totals are stored independently; nothing here derives one from the other, so
            /// whoever fills them keeps them consistent.
            /// </summary>
            public double TotalCalculativeValue { get; set; }
            public double TotalCalculativeValueWithoutBasis { get; set; }
            public byte EntryNumber { get; set; }
            public bool? IsDenaWork { get; set; }
        }

        public class CutPointsDetails
        {
            public string Number { get; set; }
            public string value { get; set; }
            public string pl_value { get; set; }
            public string total { get; set; }
            public string k_single { get; set; }
        }

        /// <summary>
        /// Holds commission, multiple and basis as int, wider than the byte fields of the same
        /// names elsewhere; an explicit cast into those models wraps values above 255 in an
        /// unchecked context.
        /// </summary>
        public class CutDealerDetails
        {
            public int PK_CutDealerId { get; set; }
            public string CutDealerName { get; set; }
            public int commission { get; set; }
            public int multiple { get; set; }
            public int basis { get; set; }
            
        }

        public class ContestMaster
        {
            public int PK_DrawId { get; set; }
            public string DrawName { get; set; }
            public string DateOfDraw { get; set; }
        }

        public class ContestListForTempResultDeclaration
        {
            public int PK_TemporaryResultId { get; set; }
            public int PK_DrawId { get; set; }
            public string DrawName { get; set; }
            public string DrawDate { get; set; }
            public string DeclaredResult { get; set; }
        }

        public class UserMasterModel
        {
            public int PK_UserId{ get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public bool IsActive { get; set; }
            public bool IsBetAllowed { get; set; }
            public bool IsBasisAllowed { get; set; }
            public bool IsAdminRights { get; set; }
        }

        /// <summary>
        /// Pairs one dealer's settings with its list of cut entries; neither property is
        /// initialised, so both are null until set.
        /// </summary>
        public class CutEntriesAndDealerDetails
        {
            public List<ModelViews.CutPointsDetails> cutPointsDetails { get; set; } 
            public ModelViews.CutDealerDetails cutDealerDetails { get; set; }
        }
    }
}
