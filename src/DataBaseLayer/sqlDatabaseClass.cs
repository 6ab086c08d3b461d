using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace AccountingContestManagementSystem.DataBaseLayer
{
    /// <summary>
    /// The app's way to its database: each method runs the stored procedure of the same name.
    /// </summary>
    public static class sqlDatabaseClass
    {
        public static string connectionString = "Data Source=127.0.0.1;Initial Catalog=acms;User ID=acms;Password=acms";
        public static SqlConnection con = new SqlConnection(connectionString);

        public class CurrentContest
        {
            public int PK_DrawId { get; set; }
            public string DrawName { get; set; }
            /// <summary>dd/MM/yyyy</summary>
            public string DrawDate { get; set; }
            public string DeclaredResult { get; set; }
            public string CurrentDrawDate { get; set; }
            public string Number { get; set; }
        }

        public class DealerList
        {
            public int PK_DealerId { get; set; }
            public string DealerName { get; set; }
            public bool IsPlayedOnce { get; set; }
            public int FK_BetId { get; set; }
        }

        public class ClientList
        {
            public int PK_ClientId { get; set; }
            public string ClientName { get; set; }
            public bool IsPlayedOnce { get; set; }
        }

        public class DealerSheetNo
        {
            public int PK_SheetDetailsId { get; set; }
            public byte SheetNumber { get; set; }
            public string SheetDateTime { get; set; }
        }

        public class CurrentContestWithBlockingDetails
        {
            public string DrawName { get; set; }
            public bool IsBlockingActive { get; set; }
            public bool IsBlockingActiveClient { get; set; }
            public bool IsEndToTomorrow { get; set; }
            public bool IsEndToTomorrowClient { get; set; }
            /// <summary>hh:mm tt</summary>
            public string endtime { get; set; }
            public string endtimeClient { get; set; }
        }

        public class DealerListForUserMap
        {
            public int PK_DealerId { get; set; }
            public string DealerName { get; set; }
            public bool IsSelected { get; set; }
        }

        public class DealerMasterListDM
        {
            public int PK_DealerId { get; set; }
            public string DealerName { get; set; }
            public string UserId { get; set; }
            public string Password { get; set; }
            public string PhoneNumber { get; set; }
            public sbyte commission { get; set; }
            public bool status { get; set; }
            public string PhoneNumberSMS { get; set; }
            public bool WalletUnlimitedStatus { get; set; }
            public bool IsDenaWork { get; set; }
        }

        public class ClientMasterListBMSD
        {
            public int PK_ClientId { get; set; }
            public int FK_DealerId { get; set; }
            public string ClientName { get; set; }
            public string UserId { get; set; }
            public string Password { get; set; }
            public string PhoneNumbers { get; set; }
            public sbyte Commission { get; set; }
            public bool IsActive { get; set; }
            public int AvailableCreditPoints { get; set; }
        }

        public class UserProfileDetails
        {
            public string ColumnName { get; set; }
            public string ColumnValue { get; set; }
        }

        public class userVarification
        {
            public bool IsUserValid { get; set; }
            public bool IsAdmin { get; set; }
            public string UserName { get; set; }
            public bool IsJobUser { get; set; }
            public bool IsDealerUser { get; set; }
            public int FK_Uid { get; set; }
        }

        /// <summary>
        /// Runs a stored procedure on a connection of its own and returns all its result sets.
        /// The arguments alternate: parameter name, value.
        /// </summary>
        static DataSet Run(string procedure, params object[] nameValues)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
                }
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }

        static Task<DataTable> RunTable(string procedure, params object[] nameValues)
        {
            return Task.Run(() => Run(procedure, nameValues).Tables[0]);
        }

        static Task<DataSet> RunSet(string procedure, params object[] nameValues)
        {
            return Task.Run(() => Run(procedure, nameValues));
        }

        /// <summary>
        /// Runs a stored procedure and fills one T per row of its first result set, each column
        /// into the property of the same name.
        /// </summary>
        static Task<List<T>> RunList<T>(string procedure, params object[] nameValues) where T : new()
        {
            return Task.Run(() =>
            {
                List<T> list = new List<T>();
                foreach (DataRow row in Run(procedure, nameValues).Tables[0].Rows)
                {
                    T item = new T();
                    foreach (DataColumn column in row.Table.Columns)
                    {
                        var property = typeof(T).GetProperty(column.ColumnName);
                        if (property != null && row[column] != DBNull.Value)
                        {
                            property.SetValue(item, property.PropertyType == typeof(string) ? row[column].ToString()
                                : Convert.ChangeType(row[column], property.PropertyType));
                        }
                    }
                    list.Add(item);
                }
                return list;
            });
        }

        public static userVarification VarifyDealerOrAminUser(string userId, string password)
        {
            DataTable dt = Run("VarifyDealerOrAminUser", "@pUserId", userId, "@pPassword", password).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return new userVarification { UserName = string.Empty };
            }
            DataRow row = dt.Rows[0];
            return new userVarification
            {
                IsUserValid = true,
                IsAdmin = row.Field<bool>("IsAdmin"),
                UserName = row.Field<string>("UserName"),
                IsJobUser = row.Field<bool>("IsJobUser"),
                IsDealerUser = row.Field<bool>("IsDealerUser"),
                FK_Uid = row.Field<int>("FK_Uid")
            };
        }

        public static Task<DataTable> UpdatePasswordUserAdminAndDealer(bool isAdmin, bool isDealerUser, bool isJobUser, int FK_Uid, string currentPassword, string newPassword)
        {
            return RunTable("UpdatePasswordUserAdminAndDealer", "@pIsDealerUser", isDealerUser, "@pFK_Uid", FK_Uid, "@pCurrentPassword", currentPassword, "@pNewPassword", newPassword);
        }

        public static Task<DataTable> GetDealersBalanceDetailsDateWiseAnd(string StartDateTime, string EndDateTime)
        {
            return RunTable("GetDealersBalanceDetailsDateWiseAnd", "@pStartDateTime", StartDateTime, "@pEndDateTime", EndDateTime);
        }
    
        public static Task<List<ModelViews.ContestMaster>> GetAllActiveDraw()
        {
            return RunList<ModelViews.ContestMaster>("GetAllActiveDraw");
        }

        /// <summary>PK_DrawId 0 adds a contest; otherwise the contest named OldDrawName is renamed and moved.</summary>
        public static Task<DataTable> InsertUpdateDrawAnd(int PK_DrawId, string DrawName, string DateOfDraw, string OldDrawName)
        {
            return RunTable("InsertUpdateDrawAnd", "@pPK_DrawId", PK_DrawId, "@pDrawName", DrawName, "@pDateOfDraw", DateOfDraw.Replace('-', '/'), "@pOldDrawName", OldDrawName);
        }

        public static Task<DataTable> DeleteDrawAnd(int PK_DrawId, string DrawName)
        {
            return RunTable("DeleteDrawAnd", "@pPK_DrawId", PK_DrawId, "@pDrawName", DrawName);
        }

        public static Task<List<CurrentContestWithBlockingDetails>> GetCurrentContestWithBlockingDetailsAndroid()
        {
            return RunList<CurrentContestWithBlockingDetails>("GetCurrentContestWithBlockingDetailsAndroid");
        }

        public static Task<DataTable> DrawBlockingInsertUpdateAnd(string DrawName, bool IsEndToTomorrow, string endtime, string BlockStatus, bool IsBlockingActive, bool IsEndToTomorrowClient, string endtimeClient, bool IsBlockingActiveClient)
        {
            return RunTable("DrawBlockingInsertUpdateAnd", "@pDrawName", DrawName, "@pIsEndToTomorrow", IsEndToTomorrow, "@pEndtime", endtime, "@pBlockStatus", BlockStatus,
                "@pIsBlockingActive", IsBlockingActive, "@pIsEndToTomorrowClient", IsEndToTomorrowClient, "@pEndtimeClient", endtimeClient, "@pIsBlockingActiveClient", IsBlockingActiveClient);
        }

        public static Task<DataTable> BMS_MinimumAmountConfigurationInsertUpdate(string Amount)
        {
            return RunTable("BMS_MinimumAmountConfigurationInsertUpdate", "@pAmount", Amount);
        }

        public static async Task<string> BMS_GetMinimumAmountConfiguration()
        {
            DataTable dt = await RunTable("BMS_GetMinimumAmountConfiguration");
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : string.Empty;
        }
    
        public static Task<List<UserProfileDetails>> GetUserProfileDetailsAsync(bool isAdmin, bool isDealerUser, bool isJobUser, int FK_Uid)
        {
            return RunList<UserProfileDetails>("GetUserProfileDetailsAsync", "@pIsDealerUser", isDealerUser, "@pFK_Uid", FK_Uid);
        }

        public static Task<List<ModelViews.UserMasterModel>> BMS_GetAllUserAnd()
        {
            return RunList<ModelViews.UserMasterModel>("BMS_GetAllUserAnd");
        }

        /// <summary>PK_UserId 0 adds a user.</summary>
        public static Task<DataTable> InsertUpdateUserAnd(int PK_UserId, string UserName, string Password, bool IsActive, bool IsBetAllowed, bool IsBasisAllowed, bool IsAdminRights)
        {
            return RunTable("InsertUpdateUserAnd", "@pPK_UserId", PK_UserId, "@pUserName", UserName, "@pPassword", Password, "@pIsActive", IsActive,
                "@pIsBetAllowed", IsBetAllowed, "@pIsBasisAllowed", IsBasisAllowed, "@pIsAdminRights", IsAdminRights);
        }

        public static Task<DataTable> BMS_DeleteUser(int PK_UserId)
        {
            return RunTable("BMS_DeleteUser", "@pPK_UserId", PK_UserId);
        }

        /// <summary>Every dealer, IsSelected when it is mapped to the user.</summary>
        public static Task<List<DealerListForUserMap>> BMS_GetAllDealerWithAssignStatus(int PK_UserId)
        {
            return RunList<DealerListForUserMap>("BMS_GetAllDealerWithAssignStatus", "@pPK_UserId", PK_UserId);
        }

        /// <summary>Maps the user to exactly the dealers of PK_DealerIds, a list such as ",3,5".</summary>
        public static Task<DataTable> BMS_InsertUpdateDealerUserDrawMapping(int PK_UserId, string PK_DealerIds)
        {
            return RunTable("BMS_InsertUpdateDealerUserDrawMapping", "@pPK_UserId", PK_UserId, "@pPK_DealerIds", PK_DealerIds);
        }

        public static Task<List<DealerMasterListDM>> GetAllDealerAnd()
        {
            return RunList<DealerMasterListDM>("GetAllDealerAnd");
        }

        /// <summary>PK_DealerId 0 adds a dealer.</summary>
        public static Task<DataTable> InsertUpdateDealerAnd(int PK_DealerId, string DealerName, string UserId, string Password, string PhoneNumber, string commission, bool status, string PhoneNumberSMS, bool WalletUnlimitedStatus, bool IsDenaWork, bool IsVIP)
        {
            return RunTable("InsertUpdateDealerAnd", "@pPK_DealerId", PK_DealerId, "@pDealerName", DealerName, "@pUserId", UserId, "@pPassword", Password,
                "@pPhoneNumber", PhoneNumber, "@pCommission", commission, "@pStatus", status, "@pPhoneNumberSMS", PhoneNumberSMS,
                "@pWalletUnlimitedStatus", WalletUnlimitedStatus, "@pIsDenaWork", IsDenaWork, "@pIsVIP", IsVIP);
        }

        /// <summary>Deletes the dealer with his multipliers for all contests.</summary>
        public static Task<DataTable> DeleteDealerAndDrawDetailsAnd(int PK_DealerId, string DealerName)
        {
            return RunTable("DeleteDealerAndDrawDetailsAnd", "@pPK_DealerId", PK_DealerId);
        }

        public static Task<DataTable> GetDealerMultiplierListDealerWiseAnd(string DealerName)
        {
            return RunTable("GetDealerMultiplierListDealerWiseAnd", "@pDealerName", DealerName);
        }

        /// <summary>PK_SetMultipleId 0 adds the dealer's multiplier for the contest named DrawName.</summary>
        public static Task<DataTable> MultiplierBasisInsertUpdateAnd(int PK_SetMultipleId, string DealerName, string DrawName, string multiple, string basis, bool status, string MultipleHaruf)
        {
            return RunTable("MultiplierBasisInsertUpdateAnd", "@pPK_SetMultipleId", PK_SetMultipleId, "@pDealerName", DealerName, "@pDrawName", DrawName,
                "@pMultiple", multiple, "@pBasis", basis, "@pStatus", status, "@pMultipleHaruf", MultipleHaruf);
        }

        public static Task<List<ClientMasterListBMSD>> BMSD_GetAllClientAnd()
        {
            return RunList<ClientMasterListBMSD>("BMSD_GetAllClientAnd");
        }

        /// <summary>PK_ClientId 0 adds a client of the dealer FK_DealerId.</summary>
        public static Task<DataTable> BMSD_InsertUpdateClientAnd(int PK_ClientId, int FK_DealerId, string ClientName, string UserId, string Password, string PhoneNumbers, byte Commission, bool IsActive, int AvailableCreditPoints)
        {
            return RunTable("BMSD_InsertUpdateClientAnd", "@pPK_ClientId", PK_ClientId, "@pFK_DealerId", FK_DealerId, "@pClientName", ClientName, "@pUserId", UserId,
                "@pPassword", Password, "@pPhoneNumbers", PhoneNumbers, "@pCommission", Commission, "@pIsActive", IsActive, "@pAvailableCreditPoints", AvailableCreditPoints);
        }

        /// <summary>Deletes the client with his multipliers for all contests.</summary>
        public static Task<DataTable> BMSD_DeleteClientAndDrawDetailsAnd(int PK_ClientId)
        {
            return RunTable("BMSD_DeleteClientAndDrawDetailsAnd", "@pPK_ClientId", PK_ClientId);
        }

        public static Task<DataTable> GetDealerMultiplierListClientWiseAnd(int PK_ClientId)
        {
            return RunTable("GetDealerMultiplierListClientWiseAnd", "@pPK_ClientId", PK_ClientId);
        }

        /// <summary>PK_SetMultiplierId 0 adds the client's multiplier for the contest named DrawName.</summary>
        public static Task<DataTable> BMSD_ClientMultiplierBasisInsertUpdateAnd(int PK_SetMultiplierId, int PK_ClientId, string DrawName, string Multiplier, string Basis, string MultiplierHaruf, bool IsActive)
        {
            return RunTable("BMSD_ClientMultiplierBasisInsertUpdateAnd", "@pPK_SetMultiplierId", PK_SetMultiplierId, "@pPK_ClientId", PK_ClientId, "@pDrawName", DrawName,
                "@pMultiplier", Multiplier, "@pBasis", Basis, "@pMultiplierHaruf", MultiplierHaruf, "@pIsActive", IsActive);
        }
    
        /// <summary>The open contests, one a name.</summary>
        public static Task<List<CurrentContest>> GetCurrentContest()
        {
            return RunList<CurrentContest>("GetCurrentContest");
        }

        /// <summary>Time left until the contest's entries close, as TimeSpan.Parse reads it; negative once closed.</summary>
        public static async Task<string> GetRemainingTime(string DrawName, int PK_DrawId)
        {
            DataTable dt = await RunTable("GetRemainingTime", "@pPK_DrawId", PK_DrawId);
            return dt.Rows[0][0].ToString();
        }

        /// <summary>The contest's remaining time and blocking with the dealer's rates, commission and credit for it.</summary>
        public static async Task<ModelViews.RemainingTimeBasisMultipleHarufMultiple> GetRemainingTimeAndBasisMultipleHarufMultiple(string DrawName, int PK_DrawId, int FK_DealerId, bool isAdmin, bool isJobUser, bool isDealerUser)
        {
            return (await RunList<ModelViews.RemainingTimeBasisMultipleHarufMultiple>("GetRemainingTimeAndBasisMultipleHarufMultiple", "@pPK_DrawId", PK_DrawId, "@pFK_DealerId", FK_DealerId))[0];
        }

        /// <summary>The dealers assigned to the contest: all for an admin, the mapped ones for a job user.</summary>
        public static Task<List<DealerList>> BMS_GetDealerForAdminOrUserRightWise(int FK_DrawId, string DrawName, bool isAdmin, int FK_Uid)
        {
            return RunList<DealerList>("BMS_GetDealerForAdminOrUserRightWise", "@pFK_DrawId", FK_DrawId, "@pIsAdmin", isAdmin, "@pFK_Uid", FK_Uid);
        }

        /// <summary>
        /// Stores a dealer's sheet from the entry screens' XML: a new sheet when IsNewSheet, else
        /// sheet SheetNumber is replaced. Answers "message|1" on success, "message|0" when refused.
        /// </summary>
        public static async Task<string> BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(int FK_DrawId, int FK_DealerId, string xmlCalculation, byte Basis, bool isAdmin, bool isJobUser, bool isDealerUser, int FK_Uid, string userName, byte SheetNumber, bool IsNewSheet, byte commission, double TotalBet)
        {
            DataTable dt = await RunTable("BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit", "@pFK_DrawId", FK_DrawId, "@pFK_DealerId", FK_DealerId,
                "@pXml", xmlCalculation, "@pBasis", Basis, "@pUserName", userName, "@pSheetNumber", SheetNumber, "@pIsNewSheet", IsNewSheet,
                "@pCommission", commission, "@pTotalBet", TotalBet);
            return dt.Rows[0][0].ToString();
        }
    
        /// <summary>The open contests for a dealer's clients to play; an undeclared result is "--".</summary>
        public static Task<List<CurrentContest>> BMSD_GetCurrentContestClientPlay(int FK_Uid)
        {
            return RunList<CurrentContest>("BMSD_GetCurrentContestClientPlay");
        }

        /// <summary>The active clients with rates for the contest, IsPlayedOnce when they have entries in it.</summary>
        public static Task<List<ClientList>> BMSD_GetAllClientsDrawWise(int FK_DrawId, string DrawName)
        {
            return RunList<ClientList>("BMSD_GetAllClientsDrawWise", "@pFK_DrawId", FK_DrawId);
        }

        public static async Task<ModelViews.RemainingTimeBasisMultipleHarufMultipleClient> BMSD_GetRemainingTimeAndBasisMultipleHarufMultipleForClient(string DrawName, int FK_DrawId, int FK_ClientId)
        {
            return (await RunList<ModelViews.RemainingTimeBasisMultipleHarufMultipleClient>("BMSD_GetRemainingTimeAndBasisMultipleHarufMultipleForClient", "@pFK_DrawId", FK_DrawId, "@pFK_ClientId", FK_ClientId))[0];
        }

        /// <summary>
        /// Stores a client's entries in a contest from the entry screens' XML, in place of his
        /// earlier ones. Answers "message|1" on success.
        /// </summary>
        public static async Task<string> BMSD_BetDetailsAndCalculationInsertUpdateAnd(int FK_DrawId, int FK_DealerId, int FK_ClientId, string xmlCalculation, byte Basis, byte Is2D3D, bool IsNewSheet, byte commission, double TotalBet)
        {
            DataTable dt = await RunTable("BMSD_BetDetailsAndCalculationInsertUpdateAnd", "@pFK_DrawId", FK_DrawId, "@pFK_DealerId", FK_DealerId, "@pFK_ClientId", FK_ClientId,
                "@pXml", xmlCalculation, "@pBasis", Basis, "@pCommission", commission, "@pTotalBet", TotalBet);
            return dt.Rows[0][0].ToString();
        }
    
        /// <summary>The dealers who have sheets in the contest: all of them for an admin, the mapped ones for a job user.</summary>
        public static Task<List<DealerList>> BMS_GetPlayedDealerForAdminOrUserRightWise(int FK_DrawId, string DrawName, bool isAdmin, int FK_Uid)
        {
            return RunList<DealerList>("BMS_GetPlayedDealerForAdminOrUserRightWise", "@pFK_DrawId", FK_DrawId, "@pIsAdmin", isAdmin, "@pFK_Uid", FK_Uid);
        }

        public static Task<List<DealerSheetNo>> BMS_GetPlayedDealerGameSheetListByBetId(int FK_BetId, int FK_DrawId, int FK_DealerId)
        {
            return RunList<DealerSheetNo>("BMS_GetPlayedDealerGameSheetListByBetId", "@pFK_BetId", FK_BetId);
        }

        /// <summary>
        /// A sheet's amounts keyed as the open sheet shows its numbers: "00"-"99" for a single,
        /// "0"-"9" for haruf andar, "000"-"999" for haruf bahar.
        /// </summary>
        public static async Task<Dictionary<string, double>> BMS_GetBetDetailsForEditEntries(int FK_BetId, byte SheetNumber)
        {
            DataTable dt = await RunTable("BMS_GetBetDetailsForEditEntries", "@pFK_BetId", FK_BetId, "@pSheetNumber", SheetNumber);
            Dictionary<string, double> bets = new Dictionary<string, double>();
            foreach (DataRow row in dt.Rows)
            {
                bets[row.Field<string>("NumberText")] = row.Field<double>("Bet");
            }
            return bets;
        }

        /// <summary>Deletes a dealer's sheet with its entries. Answers "message|1" on success.</summary>
        public static async Task<string> BMS_DeleteBetDetailsDrawDealerSheetWise(int FK_BetId, int FK_DrawId, int FK_DealerId, byte SheetNumber, string DrawName)
        {
            DataTable dt = await RunTable("BMS_DeleteBetDetailsDrawDealerSheetWise", "@pFK_BetId", FK_BetId, "@pSheetNumber", SheetNumber);
            return dt.Rows[0][0].ToString();
        }

        // Temporary results, declaring and rolling back a result, P/L reports.

        public class DrawWinningNumberHistory
        {
            /// <summary>dd/MM/yyyy</summary>
            public string DrawDate { get; set; }
            public string DrawName { get; set; }
            public string DeclaredNumber { get; set; }
        }

        /// <summary>The open contests; DrawDate and CurrentDrawDate are the open draw's date, dd/MM/yyyy.</summary>
        public static Task<List<CurrentContest>> GetCurrentContestWithDateAnd()
        {
            return RunList<CurrentContest>("GetCurrentContestWithDateAnd");
        }

        /// <summary>
        /// For the draw key "DrawName_dd/MM/yyyy": T0 the draw's id (no row: no such draw), T1 whether its
        /// result is declared, T2 the dealers as name and sno (their id).
        /// </summary>
        public static Task<DataSet> ValidateContestDataExistanceAnd(string DrawKey)
        {
            return RunSet("ValidateContestDataExistanceAnd", "@pDrawKey", DrawKey);
        }

        /// <summary>
        /// Undoes the draw's declared result (the next day's draw, balance and P/L rows, credit given back).
        /// [0] message, [1] success; refused when the draw is not declared.
        /// </summary>
        public static Task<DataTable> RollBackWinningNumberOneByOne(string DrawName, string DrawDate, int FK_DrawId)
        {
            return RunTable("RollBackWinningNumberOneByOne", "@pDrawName", DrawName, "@pDrawDate", DrawDate, "@pFK_DrawId", FK_DrawId);
        }

        /// <summary>As RollBackWinningNumberOneByOne, run before each declare: an open draw has nothing to undo (success).</summary>
        public static Task<DataTable> RollBackWinningNumberNew(string DrawName, string DrawDate, int FK_DrawId)
        {
            return RunTable("RollBackWinningNumberNew", "@pDrawName", DrawName, "@pDrawDate", DrawDate, "@pFK_DrawId", FK_DrawId);
        }

        /// <summary>A password of <paramref name="length"/> random digits.</summary>
        public static string GetRandomPassword(int length)
        {
            char[] digits = new char[length];
            for (int i = 0; i < length; i++)
            {
                digits[i] = (char)('0' + Random.Shared.Next(10));
            }
            return new string(digits);
        }

        /// <summary>
        /// One row per dealer with sheets in the contest, his figures if WinningNumber wins: [0] dealer,
        /// [1] house's profit/loss, [3] total bet, [4] K and [5] H as "bet(pays)", [6] basis, with FK_DealerId,
        /// IsWalletUnlimited, TotalCalculativeValueWithoutBasis, IsDenaWork, Commission, IsBasisDealer, IsVIP.
        /// </summary>
        public static Task<DataSet> LT_GetLedgerDetailsNewV2(string DrawName, string DrawDate, string WinningNumber)
        {
            return RunSet("LT_GetLedgerDetailsNewV2", "@pDrawName", DrawName, "@pDrawDate", DrawDate, "@pWinningNumber", WinningNumber);
        }

        /// <summary>FK_DealerId and CreditAmount of the automatic credits active on the date (dd/MM/yyyy).</summary>
        public static Task<DataTable> GetDealerAutoAccountCreditSettingsActiveInSelectedDate(string DrawDate)
        {
            return RunTable("GetDealerAutoAccountCreditSettingsActiveInSelectedDate", "@pDrawDate", DrawDate);
        }

        /// <summary>The 20 numbers that would cost the house least: SN, number, cal_value, bet_sum, ProfitLossBasis, ProfitLossBasisNB.</summary>
        public static Task<DataTable> GetMinimumPointDetailsAnd_new(string DrawKey)
        {
            return RunTable("GetMinimumPointDetailsAnd_new", "@pDrawKey", DrawKey);
        }

        /// <summary>The open contests with their temporary result (PK_TemporaryResultId 0 when none).</summary>
        public static Task<List<ModelViews.ContestListForTempResultDeclaration>> BMS_GetContestListForTempResultDeclaration()
        {
            return RunList<ModelViews.ContestListForTempResultDeclaration>("BMS_GetContestListForTempResultDeclaration");
        }

        /// <summary>IsRemove removes the temporary result; otherwise DeclaredNumber becomes the contest's temporary result.</summary>
        public static Task<DataTable> BMS_TempResultDeclarationInsertUpdate(int PK_TemporaryResultId, int PK_DrawId, string DeclaredNumber, bool IsRemove)
        {
            return RunTable("BMS_TempResultDeclarationInsertUpdate", "@pPK_TemporaryResultId", PK_TemporaryResultId, "@pPK_DrawId", PK_DrawId,
                "@pDeclaredNumber", DeclaredNumber, "@pIsRemove", IsRemove);
        }

        /// <summary>
        /// Each dealer's figures if the temporary number won, laid out as LT_GetLedgerDetailsNewV2's with
        /// UserName and SheetTime of his latest sheet.
        /// </summary>
        public static Task<DataSet> LT_GetProfitLossReportTemporaryResult(string DrawName, string DrawDate, string DeclaredNumber, int PK_DrawId)
        {
            return RunSet("LT_GetProfitLossReportTemporaryResult", "@pDrawName", DrawName, "@pDrawDate", DrawDate,
                "@pDeclaredNumber", DeclaredNumber, "@pPK_DrawId", PK_DrawId);
        }

        /// <summary>Declared results, newest date first.</summary>
        public static Task<List<DrawWinningNumberHistory>> GetDrawWinningNumberHistory()
        {
            return RunList<DrawWinningNumberHistory>("GetDrawWinningNumberHistory");
        }

        /// <summary>One entry per contest name with the date (dd/MM/yyyy) of its latest declared draw, else of its open one.</summary>
        public static Task<List<CurrentContest>> GetContestListForPLReportAnd()
        {
            return RunList<CurrentContest>("GetContestListForPLReportAnd");
        }

        /// <summary>
        /// The declared P/L of the contest on the date: T0 one row per dealer ([0] dealer, [1] total bet int,
        /// [2] K, [3] H, [4] P/L decimal, [5] basis byte, IsBasisDealer, IsVIP), T1 DeclaredNumber.
        /// </summary>
        public static Task<DataSet> GetLedgerDetailsReportNew_PL_V2_AND(string DrawName, string DrawDate)
        {
            return RunSet("GetLedgerDetailsReportNew_PL_V2_AND", "@pDrawName", DrawName, "@pDrawDate", DrawDate);
        }

        /// <summary>
        /// One entry per contest name: DrawDate and Number of its latest declared draw (else its open one,
        /// Number "--"), CurrentDrawDate of its open draw.
        /// </summary>
        public static Task<List<CurrentContest>> BMSD_GetCurrentContestWithDateAndDeclaredNumber(string userName)
        {
            return RunList<CurrentContest>("BMSD_GetCurrentContestWithDateAndDeclaredNumber", "@pUserName", userName);
        }

        /// <summary>One row per client of the dealer with entries in the contest, laid out as LT_GetLedgerDetailsNewV2's.</summary>
        public static Task<DataSet> BMSD_GetLedgerDetailsAnd(string DrawName, string DrawDate, string WinningNumber, int FK_DealerId)
        {
            return RunSet("BMSD_GetLedgerDetailsAnd", "@pDrawName", DrawName, "@pDrawDate", DrawDate,
                "@pWinningNumber", WinningNumber, "@pFK_DealerId", FK_DealerId);
        }

        /// <summary>The number declared for the contest on the date (dd-MM-yyyy), "--" when none.</summary>
        public static async Task<string> BMSD_GetNumberOnDrawDateSelectionAnd(string DrawDate, string DrawName)
        {
            DataTable dt = await RunTable("BMSD_GetNumberOnDrawDateSelectionAnd", "@pDrawDate", DrawDate, "@pDrawName", DrawName);
            return dt.Rows[0][0].ToString();
        }

        // Cutting, submitting clients' entries, cutting / consolidated-point / jantri reports.

        /// <summary>A dealer (or, for submitting clients' entries, a client) that can be ticked in a list.</summary>
        public class DealerListForCutting
        {
            public int PK_DealerId { get; set; }
            public string DealerName { get; set; }
        }

        /// <summary>The open contests, for the cutting, submitting and report screens.</summary>
        public static Task<List<CurrentContest>> GetCurrentContestAsync()
        {
            return RunList<CurrentContest>("GetCurrentContestAsync");
        }

        /// <summary>The contests of a date given as dd-MM-yyyy, open or declared.</summary>
        public static Task<List<CurrentContest>> GetContestListByDate(string date)
        {
            return RunList<CurrentContest>("GetContestListByDate", "@pDrawDate", date);
        }

        /// <summary>The cut dealers (dealers marked IsDenaWork) with their rates for the contest named DrawName.</summary>
        public static Task<List<ModelViews.CutDealerDetails>> GetCutDealerListByDraw(string DrawName)
        {
            return RunList<ModelViews.CutDealerDetails>("GetCutDealerListByDraw", "@pDrawName", DrawName);
        }

        /// <summary>The dealers with sheets in the contest whose entries are not cut yet.</summary>
        public static Task<List<DealerListForCutting>> GetRemainingDealerListForCutting(int PK_DrawId)
        {
            return RunList<DealerListForCutting>("GetRemainingDealerListForCutting", "@pPK_DrawId", PK_DrawId);
        }

        /// <summary>The dealers with sheets in the contest.</summary>
        public static Task<List<DealerListForCutting>> GetDealerListForConsolidatedReport(int PK_DrawId)
        {
            return RunList<DealerListForCutting>("GetDealerListForConsolidatedReport", "@pPK_DrawId", PK_DrawId);
        }

        /// <summary>
        /// The points on each number of the dealers' (",3,7") sheets in the contest. T0: number,
        /// cal_value for 00-99; T1 and T2: the 20 numbers with the most and the fewest points
        /// (number, cal_value, bet_sum).
        /// </summary>
        public static Task<DataSet> GetBetDetailsForCuttingSubmitAnd(int PK_DrawId, string DealerIds)
        {
            return RunSet("GetBetDetailsForCuttingSubmitAnd", "@pPK_DrawId", PK_DrawId, "@pDealerIds", DealerIds);
        }

        /// <summary>
        /// Stores a cut (the cutting screen's XML) to its cut dealer and marks the dealers (",3,7")
        /// as cut. Answers "message|1" on success, "message|0" when refused.
        /// </summary>
        public static async Task<string> CutEntryDetailsInsertAnd(int PK_DrawId, string DealerIds, string xmlCutEntries)
        {
            DataTable dt = await RunTable("CutEntryDetailsInsertAnd", "@pPK_DrawId", PK_DrawId, "@pDealerIds", DealerIds, "@pXml", xmlCutEntries);
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// The cut points of a contest, of all cut dealers (PK_CutDealerId 0) or one. T0: number,
        /// PointValue; T1: PK_CutDealerId, CutDealerName of the cut dealers with cuts in it.
        /// </summary>
        public static Task<DataSet> GetCutPointsDeatilsDrawOrCutDealerWise(int PK_DrawId, int PK_CutDealerId)
        {
            return RunSet("GetCutPointsDeatilsDrawOrCutDealerWise", "@pPK_DrawId", PK_DrawId, "@pPK_CutDealerId", PK_CutDealerId);
        }

        /// <summary>
        /// The bets of the dealer sheets in the contest DrawKey ("DrawName_dd/MM/yyyy"): of one dealer,
        /// a job user's dealers or all (both ids 0); one sheet or all (SheetNumber 0). T0: TypeID,
        /// Number, NumberC, Bet; T1: SheetNoAndtime ("--SHEET--", then "sheet | time" of the dealer's sheets).
        /// </summary>
        public static Task<DataSet> GetBetDetailsJantriReportAnd(int FK_DealerId, byte SheetNumber, string DrawKey, int FK_JobUserId)
        {
            return RunSet("GetBetDetailsJantriReportAnd", "@pFK_DealerId", FK_DealerId, "@pSheetNumber", SheetNumber, "@pDrawKey", DrawKey,
                "@pFK_JobUserId", FK_JobUserId);
        }

        /// <summary>The dealer's clients with entries in the contest not submitted yet (PK_DealerId is the client id, DealerName his name).</summary>
        public static Task<List<DealerListForCutting>> BMSD_GetRemainingClientListForSubmittingEntries(int PK_DrawId, int FK_DealerId)
        {
            return RunList<DealerListForCutting>("BMSD_GetRemainingClientListForSubmittingEntries", "@pPK_DrawId", PK_DrawId, "@pFK_DealerId", FK_DealerId);
        }

        /// <summary>
        /// The summed unsubmitted entries of the dealer's clients (",1,2") in the contest. T0: Number
        /// 0-99, Bet (singles with jodi and crossing); T1: haruf andar; T2: haruf bahar.
        /// </summary>
        public static Task<DataSet> BMSD_GetBetDetailsForSubmittingEntriesAnd(int PK_DrawId, int FK_DealerId, string ClientIds)
        {
            return RunSet("BMSD_GetBetDetailsForSubmittingEntriesAnd", "@pPK_DrawId", PK_DrawId, "@pFK_DealerId", FK_DealerId, "@pClientIds", ClientIds);
        }

        /// <summary>
        /// Submits the clients' (",1,2") entries, as the screen shows them, as a new sheet of the
        /// dealer and marks the clients submitted. Answers "message|1" on success, "message|0" when refused.
        /// </summary>
        public static async Task<string> BMSD_BetDetailsAndCalculationForSubmittingEntriesInsertUpdateAnd(int FK_DrawId, int FK_DealerId, string xmlCalculation, byte Basis, bool isAdmin, bool isJobUser, bool isDealerUser, int FK_Uid, string userName, byte isUserAdmin, bool IsNewSheet, byte commission, string ClientIds)
        {
            DataTable dt = await RunTable("BMSD_BetDetailsAndCalculationForSubmittingEntriesInsertUpdateAnd", "@pFK_DrawId", FK_DrawId, "@pFK_DealerId", FK_DealerId,
                "@pXml", xmlCalculation, "@pBasis", Basis, "@pUserName", userName, "@pCommission", commission, "@pClientIds", ClientIds);
            return dt.Rows[0][0].ToString();
        }

        // Ledgers: a dealer's ledger of a date, the dealers to pick for it, a dealer's last transactions.

        /// <summary>
        /// The logged-in dealer's ledger of a date (dd/MM/yyyy); userName is his dealer name.
        /// T0 one row per contest declared that date: [0] draw key "DrawName_dd/MM/yyyy", [1] total bet int,
        /// [2] K and [3] H as "bet(pays)", [4] P/L decimal, [5] basis byte, [6] reward points int (what the
        /// number paid), [7] commission decimal, "Result" byte (the declared number).
        /// T1 one row: balanceAmount (at the end of the date) and PreviousBalance (before it).
        /// Synchronous: the screen runs it inside Task.Run.
        /// </summary>
        public static DataSet BMS_GetDealerLedgerDateWiseAnd(string userName, string DrawDate)
        {
            return Run("BMS_GetDealerLedgerDateWiseAnd", "@pUserName", userName, "@pDrawDate", DrawDate);
        }

        /// <summary>The ledger of the dealer picked by name, laid out as BMS_GetDealerLedgerDateWiseAnd's. Synchronous.</summary>
        public static DataSet GetDealerLedgerDateWiseByAdminAnd(string DealerName, string DrawDate)
        {
            return Run("GetDealerLedgerDateWiseByAdminAnd", "@pDealerName", DealerName, "@pDrawDate", DrawDate);
        }

        /// <summary>DealerName of every dealer, with the names that the date's (dd/MM/yyyy) contests were declared under and no dealer has now.</summary>
        public static Task<DataTable> GetAllDealersForLedgerAnd(string DrawDate)
        {
            return RunTable("GetAllDealersForLedgerAnd", "@pDrawDate", DrawDate);
        }

        /// <summary>DealerName of the dealers mapped to the job user FK_Uid.</summary>
        public static Task<DataTable> BMS_GetAllDealersForLedgerUserWiseAnd(string DrawDate, int FK_Uid)
        {
            return RunTable("BMS_GetAllDealersForLedgerUserWiseAnd", "@pFK_Uid", FK_Uid);
        }

        /// <summary>
        /// The last 15 balance movements of the dealer FK_Uid, newest first. T0: DATETIME, LenDen (the
        /// change of the balance), AccountBalance, remark. Synchronous: the screen runs it inside Task.Run.
        /// </summary>
        public static DataSet GetTop15TransectionsAnd(int FK_Uid)
        {
            return Run("GetTop15TransectionsAnd", "@pFK_Uid", FK_Uid);
        }
    }
}
