-- The app's database (MariaDB in place of SQL Server): tables, one procedure for each
-- sqlDatabaseClass method that reaches the database, and the first admin account.
-- Procedure parameters are named p<Name> so that they never shadow a column.

CREATE TABLE BMS_UserMaster (
    PK_UserId INT AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(100) NOT NULL,
    Password VARCHAR(50) NOT NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    IsBetAllowed BOOLEAN NOT NULL DEFAULT 0,
    IsBasisAllowed BOOLEAN NOT NULL DEFAULT 0,
    IsAdminRights BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE BMS_DealerMaster (
    PK_DealerId INT AUTO_INCREMENT PRIMARY KEY,
    DealerName VARCHAR(100) NOT NULL,
    UserId VARCHAR(50) NOT NULL,
    Password VARCHAR(50) NOT NULL,
    PhoneNumber VARCHAR(20),
    commission TINYINT UNSIGNED NOT NULL DEFAULT 0,
    status BOOLEAN NOT NULL DEFAULT 1,
    PhoneNumberSMS VARCHAR(20),
    WalletUnlimitedStatus BOOLEAN NOT NULL DEFAULT 1,
    IsDenaWork BOOLEAN NOT NULL DEFAULT 0,
    IsVIP BOOLEAN NOT NULL DEFAULT 0,
    CreditPoints DECIMAL(18,2) NOT NULL DEFAULT 0
);

-- A dealer's running balance: one row per change, the latest (max sno) is the balance.
CREATE TABLE lt_dealer_balance (
    sno INT AUTO_INCREMENT PRIMARY KEY INVISIBLE,
    dealer_sno INT NOT NULL,
    date_time DATETIME NOT NULL,
    total_amt DECIMAL(18,2) NOT NULL DEFAULT 0,
    amt_received DECIMAL(18,2) NOT NULL DEFAULT 0,
    balance_amt DECIMAL(18,2) NOT NULL DEFAULT 0,
    remark VARCHAR(200) NOT NULL DEFAULT '',
    balance_wb DECIMAL(18,2) NOT NULL DEFAULT 0,
    balance_status VARCHAR(10),
    drawdate VARCHAR(10),
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    FK_DrawId INT
);

-- One row a contest a day: name is "<DrawName>_<dd/MM/yyyy>"; declaring a result closes the
-- row (status 0) and opens the next day's. Open rows are the active contests.
CREATE TABLE lt_drawmaster (
    PK_DrawId INT AUTO_INCREMENT PRIMARY KEY INVISIBLE,
    name VARCHAR(80) NOT NULL,
    drawdate VARCHAR(10) NOT NULL,
    number VARCHAR(2) NULL,
    status INT NOT NULL DEFAULT 1,
    password VARCHAR(10),
    IsDeleted BOOLEAN NOT NULL DEFAULT 0,
    block VARCHAR(10) NOT NULL DEFAULT 'Unblocked',
    DrawName VARCHAR(68) AS (LEFT(name, CHAR_LENGTH(name) - 11)) VIRTUAL INVISIBLE
);

-- When entries for a contest close: for the desktop clients and for the app's (Client).
CREATE TABLE BMS_DrawBlocking (
    DrawName VARCHAR(68) PRIMARY KEY,
    IsEndToTomorrow BOOLEAN NOT NULL DEFAULT 0,
    endtime TIME NOT NULL DEFAULT '00:00:00',
    BlockStatus VARCHAR(10) NOT NULL DEFAULT 'Unblock',
    IsBlockingActive BOOLEAN NOT NULL DEFAULT 0,
    IsEndToTomorrowClient BOOLEAN NOT NULL DEFAULT 0,
    endtimeClient TIME NOT NULL DEFAULT '00:00:00',
    IsBlockingActiveClient BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE BMS_MinimumAmountConfiguration (
    Amount INT NOT NULL
);

-- The dealers whose ledgers and entries a job user may see.
CREATE TABLE BMS_DealerUserMapping (
    FK_UserId INT NOT NULL,
    FK_DealerId INT NOT NULL,
    PRIMARY KEY (FK_UserId, FK_DealerId)
);

-- A dealer's rates for a contest, by the contest's name (the same every day).
CREATE TABLE BMS_DealerMultiplier (
    PK_SetMultipleId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DealerId INT NOT NULL,
    DrawName VARCHAR(68) NOT NULL,
    multiple TINYINT UNSIGNED NOT NULL DEFAULT 0,
    basis TINYINT UNSIGNED NOT NULL DEFAULT 0,
    MultipleHaruf INT NOT NULL DEFAULT 0,
    status BOOLEAN NOT NULL DEFAULT 1,
    UNIQUE (FK_DealerId, DrawName)
);

CREATE TABLE BMSD_ClientMaster (
    PK_ClientId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DealerId INT NOT NULL,
    ClientName VARCHAR(100) NOT NULL,
    UserId VARCHAR(100) NOT NULL,
    Password VARCHAR(50) NOT NULL,
    PhoneNumbers VARCHAR(20),
    Commission TINYINT UNSIGNED NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    AvailableCreditPoints INT NOT NULL DEFAULT 0
);

CREATE TABLE BMSD_ClientMultiplier (
    PK_SetMultiplierId INT AUTO_INCREMENT PRIMARY KEY,
    FK_ClientId INT NOT NULL,
    DrawName VARCHAR(68) NOT NULL,
    Multiplier TINYINT UNSIGNED NOT NULL DEFAULT 0,
    Basis TINYINT UNSIGNED NOT NULL DEFAULT 0,
    MultiplierHaruf INT NOT NULL DEFAULT 0,
    IsActive BOOLEAN NOT NULL DEFAULT 1,
    UNIQUE (FK_ClientId, DrawName)
);

-- A dealer's entries in a contest: one bet master a dealer and contest, numbered sheets under
-- it, each sheet's bets and its calculation for each number 0-99 (from the entry screens' XML).
CREATE TABLE BMS_BetMaster (
    PK_BetId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DrawId INT NOT NULL,
    FK_DealerId INT NOT NULL,
    UNIQUE (FK_DrawId, FK_DealerId)
);

-- A client's entries in a contest are one sheet without a bet master (FK_BetId NULL), kept
-- apart from the dealer's own until the dealer submits them.
CREATE TABLE BMS_SheetDetails (
    PK_SheetDetailsId INT AUTO_INCREMENT PRIMARY KEY,
    FK_BetId INT NULL,
    FK_ClientId INT NULL,
    FK_DrawId INT NULL,
    SheetNumber TINYINT UNSIGNED NOT NULL,
    SheetDateTime DATETIME NOT NULL,
    Basis TINYINT UNSIGNED NOT NULL,
    Commission TINYINT UNSIGNED NOT NULL,
    TotalBet DOUBLE NOT NULL,
    EntryBy VARCHAR(100),
    UNIQUE (FK_BetId, SheetNumber)
);

-- TypeID: 1 single 00-99, 2 haruf andar 0-9, 3 haruf bahar 0-9, 4 jodi, 5 jodi cut,
-- 6 crossing, 7 crossing cut (Number x NumberC).
CREATE TABLE BMS_BetDetails (
    PK_BetDetailsId INT AUTO_INCREMENT PRIMARY KEY,
    FK_SheetDetailsId INT NOT NULL,
    TypeID TINYINT UNSIGNED NOT NULL,
    Number INT NOT NULL,
    NumberC INT NULL,
    Bet DOUBLE NOT NULL,
    KEY (FK_SheetDetailsId)
);

CREATE TABLE BMS_CalculationDetails (
    FK_SheetDetailsId INT NOT NULL,
    Number TINYINT UNSIGNED NOT NULL,
    SingleBetValue DOUBLE NOT NULL,
    HarufAndarBetValue DOUBLE NOT NULL,
    HarufBaharBetValue DOUBLE NOT NULL,
    CrossingBetValue DOUBLE NOT NULL,
    JodiBetValue DOUBLE NOT NULL,
    JodiCutBetValue DOUBLE NOT NULL,
    TotalBetValue DOUBLE NOT NULL,
    TotalCalculativeValue DOUBLE NOT NULL,
    TotalCalculativeValueWithoutBasis DOUBLE NOT NULL,
    PRIMARY KEY (FK_SheetDetailsId, Number)
);

INSERT INTO BMS_UserMaster (UserName, Password, IsActive, IsBetAllowed, IsBasisAllowed, IsAdminRights)
VALUES ('admin', 'admin', 1, 1, 1, 1);

DELIMITER $$

-- Admins and job users log in with their user name, dealers with their user id.
-- No row: the login is wrong. Flags go through BOOLEAN variables to come back as bit.
CREATE PROCEDURE VarifyDealerOrAminUser(IN pUserId VARCHAR(100), IN pPassword VARCHAR(50))
BEGIN
    DECLARE vName VARCHAR(100);
    DECLARE vId INT;
    DECLARE vIsAdmin, vIsJobUser, vIsDealerUser BOOLEAN DEFAULT FALSE;
    SELECT UserName, IsAdminRights, PK_UserId INTO vName, vIsAdmin, vId
    FROM BMS_UserMaster WHERE UserName = pUserId AND Password = pPassword AND IsActive LIMIT 1;
    IF vId IS NULL THEN
        SELECT DealerName, PK_DealerId INTO vName, vId
        FROM BMS_DealerMaster WHERE UserId = pUserId AND Password = pPassword AND status LIMIT 1;
        SET vIsDealerUser = vId IS NOT NULL;
    ELSE
        SET vIsJobUser = NOT vIsAdmin;
    END IF;
    IF vId IS NOT NULL THEN
        SELECT vName AS UserName, vIsAdmin AS IsAdmin, vIsJobUser AS IsJobUser,
               vIsDealerUser AS IsDealerUser, vId AS FK_Uid;
    ELSE
        SELECT vName AS UserName LIMIT 0;
    END IF;
END$$

CREATE PROCEDURE UpdatePasswordUserAdminAndDealer(IN pIsDealerUser BOOLEAN, IN pFK_Uid INT,
    IN pCurrentPassword VARCHAR(50), IN pNewPassword VARCHAR(50))
BEGIN
    DECLARE vDone BOOLEAN DEFAULT FALSE;
    IF pIsDealerUser THEN
        SET vDone = EXISTS (SELECT 1 FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid AND Password = pCurrentPassword);
        UPDATE BMS_DealerMaster SET Password = pNewPassword WHERE vDone AND PK_DealerId = pFK_Uid;
    ELSE
        SET vDone = EXISTS (SELECT 1 FROM BMS_UserMaster WHERE PK_UserId = pFK_Uid AND Password = pCurrentPassword);
        UPDATE BMS_UserMaster SET Password = pNewPassword WHERE vDone AND PK_UserId = pFK_Uid;
    END IF;
    SELECT vDone AS SuccessfullStatus,
           IF(vDone, 'Password changed successfully.', 'Current password is wrong.') AS msg;
END$$

CREATE PROCEDURE GetDealersBalanceDetailsDateWiseAnd(IN pStartDateTime VARCHAR(30), IN pEndDateTime VARCHAR(30))
BEGIN
    SELECT b.sno, d.DealerName, b.date_time, b.total_amt, b.amt_received, b.balance_amt
    FROM lt_dealer_balance b
    JOIN BMS_DealerMaster d ON d.PK_DealerId = b.dealer_sno
    WHERE b.date_time BETWEEN CAST(pStartDateTime AS DATETIME) AND CAST(pEndDateTime AS DATETIME)
    ORDER BY b.sno;
END$$

CREATE PROCEDURE GetAllActiveDraw()
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DateOfDraw
    FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

CREATE PROCEDURE InsertUpdateDrawAnd(IN pPK_DrawId INT, IN pDrawName VARCHAR(68), IN pDateOfDraw VARCHAR(10),
    IN pOldDrawName VARCHAR(68))
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    SET pDrawName = TRIM(pDrawName);
    IF pDrawName = '' THEN
        SET vMsg = 'Please enter contest name.';
    ELSEIF EXISTS (SELECT 1 FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted
                   AND DrawName = pDrawName AND PK_DrawId <> pPK_DrawId) THEN
        SET vMsg = 'Contest already exists.';
    ELSEIF pPK_DrawId = 0 THEN
        INSERT INTO lt_drawmaster (name, drawdate, status, password)
        VALUES (CONCAT(pDrawName, '_', pDateOfDraw), pDateOfDraw, 1, LPAD(FLOOR(RAND() * 10000), 4, '0'));
        SET vIsSuccess = TRUE, vMsg = 'Contest saved successfully.';
    ELSE
        UPDATE lt_drawmaster SET name = CONCAT(pDrawName, '_', pDateOfDraw), drawdate = pDateOfDraw
        WHERE PK_DrawId = pPK_DrawId;
        UPDATE BMS_DrawBlocking SET DrawName = pDrawName WHERE DrawName = pOldDrawName;
        UPDATE BMS_DealerMultiplier SET DrawName = pDrawName WHERE DrawName = pOldDrawName;
        UPDATE BMSD_ClientMultiplier SET DrawName = pDrawName WHERE DrawName = pOldDrawName;
        SET vIsSuccess = TRUE, vMsg = 'Contest updated successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

-- Deletes the open contest and what belongs to its name.
CREATE PROCEDURE DeleteDrawAnd(IN pPK_DrawId INT, IN pDrawName VARCHAR(68))
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DELETE FROM lt_drawmaster WHERE PK_DrawId = pPK_DrawId AND status = 1;
    SET vIsSuccess = ROW_COUNT() > 0;
    IF vIsSuccess THEN
        DELETE FROM BMS_DrawBlocking WHERE DrawName = pDrawName;
        DELETE FROM BMS_DealerMultiplier WHERE DrawName = pDrawName;
        DELETE FROM BMSD_ClientMultiplier WHERE DrawName = pDrawName;
    END IF;
    SELECT vIsSuccess AS IsSuccess, IF(vIsSuccess, 'Contest deleted successfully.', 'Contest not found.') AS Msg;
END$$

CREATE PROCEDURE GetCurrentContestWithBlockingDetailsAndroid()
BEGIN
    SELECT d.DrawName,
           COALESCE(b.IsBlockingActive, FALSE) AS IsBlockingActive,
           COALESCE(b.IsBlockingActiveClient, FALSE) AS IsBlockingActiveClient,
           COALESCE(b.IsEndToTomorrow, FALSE) AS IsEndToTomorrow,
           COALESCE(b.IsEndToTomorrowClient, FALSE) AS IsEndToTomorrowClient,
           TIME_FORMAT(COALESCE(b.endtime, '00:00:00'), '%h:%i %p') AS endtime,
           TIME_FORMAT(COALESCE(b.endtimeClient, '00:00:00'), '%h:%i %p') AS endtimeClient
    FROM lt_drawmaster d
    LEFT JOIN BMS_DrawBlocking b ON b.DrawName = d.DrawName
    WHERE d.status = 1 AND NOT d.IsDeleted ORDER BY d.PK_DrawId;
END$$

CREATE PROCEDURE DrawBlockingInsertUpdateAnd(IN pDrawName VARCHAR(68), IN pIsEndToTomorrow BOOLEAN,
    IN pEndtime VARCHAR(8), IN pBlockStatus VARCHAR(10), IN pIsBlockingActive BOOLEAN,
    IN pIsEndToTomorrowClient BOOLEAN, IN pEndtimeClient VARCHAR(8), IN pIsBlockingActiveClient BOOLEAN)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    IF EXISTS (SELECT 1 FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted AND DrawName = pDrawName) THEN
        REPLACE INTO BMS_DrawBlocking VALUES (pDrawName, pIsEndToTomorrow, STR_TO_DATE(pEndtime, '%h:%i %p'),
            pBlockStatus, pIsBlockingActive, pIsEndToTomorrowClient, STR_TO_DATE(pEndtimeClient, '%h:%i %p'),
            pIsBlockingActiveClient);
        SET vIsSuccess = TRUE;
    END IF;
    SELECT vIsSuccess AS IsSuccess, IF(vIsSuccess, 'Blocking saved successfully.', 'Contest not found.') AS msg;
END$$

CREATE PROCEDURE BMS_MinimumAmountConfigurationInsertUpdate(IN pAmount INT)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT TRUE;
    DELETE FROM BMS_MinimumAmountConfiguration;
    INSERT INTO BMS_MinimumAmountConfiguration VALUES (pAmount);
    SELECT vIsSuccess AS IsSuccess, 'Minimum amount saved successfully.' AS Msg;
END$$

CREATE PROCEDURE BMS_GetMinimumAmountConfiguration()
BEGIN
    SELECT Amount FROM BMS_MinimumAmountConfiguration;
END$$

-- The signed-in user's own details as name/value rows.
CREATE PROCEDURE GetUserProfileDetailsAsync(IN pIsDealerUser BOOLEAN, IN pFK_Uid INT)
BEGIN
    IF pIsDealerUser THEN
        SELECT 'DEALER NAME' AS ColumnName, DealerName AS ColumnValue FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid
        UNION ALL SELECT 'USER ID', UserId FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid
        UNION ALL SELECT 'PHONE NUMBER', PhoneNumber FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid
        UNION ALL SELECT 'COMMISSION', commission FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid
        UNION ALL SELECT 'WALLET', IF(WalletUnlimitedStatus, 'UNLIMITED', CreditPoints) FROM BMS_DealerMaster WHERE PK_DealerId = pFK_Uid;
    ELSE
        SELECT 'USER NAME' AS ColumnName, UserName AS ColumnValue FROM BMS_UserMaster WHERE PK_UserId = pFK_Uid
        UNION ALL SELECT 'ROLE', IF(IsAdminRights, 'ADMIN', 'JOB USER') FROM BMS_UserMaster WHERE PK_UserId = pFK_Uid
        UNION ALL SELECT 'BETS ALLOWED', IF(IsBetAllowed, 'YES', 'NO') FROM BMS_UserMaster WHERE PK_UserId = pFK_Uid
        UNION ALL SELECT 'BASIS ALLOWED', IF(IsBasisAllowed, 'YES', 'NO') FROM BMS_UserMaster WHERE PK_UserId = pFK_Uid;
    END IF;
END$$

CREATE PROCEDURE BMS_GetAllUserAnd()
BEGIN
    SELECT PK_UserId, UserName, Password, IsActive, IsBetAllowed, IsBasisAllowed, IsAdminRights
    FROM BMS_UserMaster ORDER BY PK_UserId;
END$$

CREATE PROCEDURE InsertUpdateUserAnd(IN pPK_UserId INT, IN pUserName VARCHAR(100), IN pPassword VARCHAR(50),
    IN pIsActive BOOLEAN, IN pIsBetAllowed BOOLEAN, IN pIsBasisAllowed BOOLEAN, IN pIsAdminRights BOOLEAN)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    IF EXISTS (SELECT 1 FROM BMS_UserMaster WHERE UserName = pUserName AND PK_UserId <> pPK_UserId)
       OR EXISTS (SELECT 1 FROM BMS_DealerMaster WHERE UserId = pUserName) THEN
        SET vMsg = 'User name already exists.';
    ELSEIF pPK_UserId = 0 THEN
        INSERT INTO BMS_UserMaster (UserName, Password, IsActive, IsBetAllowed, IsBasisAllowed, IsAdminRights)
        VALUES (pUserName, pPassword, pIsActive, pIsBetAllowed, pIsBasisAllowed, pIsAdminRights);
        SET vIsSuccess = TRUE, vMsg = 'User saved successfully.';
    ELSE
        UPDATE BMS_UserMaster SET UserName = pUserName, Password = pPassword, IsActive = pIsActive,
            IsBetAllowed = pIsBetAllowed, IsBasisAllowed = pIsBasisAllowed, IsAdminRights = pIsAdminRights
        WHERE PK_UserId = pPK_UserId;
        SET vIsSuccess = TRUE, vMsg = 'User updated successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

CREATE PROCEDURE BMS_DeleteUser(IN pPK_UserId INT)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DELETE FROM BMS_UserMaster WHERE PK_UserId = pPK_UserId;
    SET vIsSuccess = ROW_COUNT() > 0;
    DELETE FROM BMS_DealerUserMapping WHERE FK_UserId = pPK_UserId;
    SELECT vIsSuccess AS IsSuccess, IF(vIsSuccess, 'User deleted successfully.', 'User not found.') AS Msg;
END$$

CREATE PROCEDURE BMS_GetAllDealerWithAssignStatus(IN pPK_UserId INT)
BEGIN
    SELECT d.PK_DealerId, d.DealerName, m.FK_DealerId IS NOT NULL AS IsSelected
    FROM BMS_DealerMaster d
    LEFT JOIN BMS_DealerUserMapping m ON m.FK_DealerId = d.PK_DealerId AND m.FK_UserId = pPK_UserId
    ORDER BY d.PK_DealerId;
END$$

CREATE PROCEDURE BMS_InsertUpdateDealerUserDrawMapping(IN pPK_UserId INT, IN pPK_DealerIds VARCHAR(2000))
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT TRUE;
    DELETE FROM BMS_DealerUserMapping WHERE FK_UserId = pPK_UserId;
    INSERT INTO BMS_DealerUserMapping (FK_UserId, FK_DealerId)
    SELECT pPK_UserId, PK_DealerId FROM BMS_DealerMaster WHERE FIND_IN_SET(PK_DealerId, pPK_DealerIds);
    SELECT vIsSuccess AS IsSuccess, 'Dealers mapped successfully.' AS Msg;
END$$

CREATE PROCEDURE GetAllDealerAnd()
BEGIN
    SELECT PK_DealerId, DealerName, UserId, Password, PhoneNumber, commission, status, PhoneNumberSMS,
           WalletUnlimitedStatus, IsDenaWork
    FROM BMS_DealerMaster ORDER BY PK_DealerId;
END$$

CREATE PROCEDURE InsertUpdateDealerAnd(IN pPK_DealerId INT, IN pDealerName VARCHAR(100), IN pUserId VARCHAR(50),
    IN pPassword VARCHAR(50), IN pPhoneNumber VARCHAR(20), IN pCommission VARCHAR(10), IN pStatus BOOLEAN,
    IN pPhoneNumberSMS VARCHAR(20), IN pWalletUnlimitedStatus BOOLEAN, IN pIsDenaWork BOOLEAN, IN pIsVIP BOOLEAN)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    IF pCommission NOT REGEXP '^[0-9]{1,3}$' OR pCommission > 100 THEN
        SET vMsg = 'Commission should be a number from 0 to 100.';
    ELSEIF EXISTS (SELECT 1 FROM BMS_DealerMaster WHERE (UserId = pUserId OR DealerName = pDealerName) AND PK_DealerId <> pPK_DealerId)
       OR EXISTS (SELECT 1 FROM BMS_UserMaster WHERE UserName = pUserId) THEN
        SET vMsg = 'Dealer name or user id already exists.';
    ELSEIF pPK_DealerId = 0 THEN
        INSERT INTO BMS_DealerMaster (DealerName, UserId, Password, PhoneNumber, commission, status, PhoneNumberSMS,
            WalletUnlimitedStatus, IsDenaWork, IsVIP)
        VALUES (pDealerName, pUserId, pPassword, pPhoneNumber, pCommission, pStatus, pPhoneNumberSMS,
            pWalletUnlimitedStatus, pIsDenaWork, pIsVIP);
        SET vIsSuccess = TRUE, vMsg = 'Dealer saved successfully.';
    ELSE
        UPDATE BMS_DealerMaster SET DealerName = pDealerName, UserId = pUserId, Password = pPassword,
            PhoneNumber = pPhoneNumber, commission = pCommission, status = pStatus, PhoneNumberSMS = pPhoneNumberSMS,
            WalletUnlimitedStatus = pWalletUnlimitedStatus, IsDenaWork = pIsDenaWork, IsVIP = pIsVIP
        WHERE PK_DealerId = pPK_DealerId;
        SET vIsSuccess = TRUE, vMsg = 'Dealer updated successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

CREATE PROCEDURE DeleteDealerAndDrawDetailsAnd(IN pPK_DealerId INT)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DELETE FROM BMS_DealerMaster WHERE PK_DealerId = pPK_DealerId;
    SET vIsSuccess = ROW_COUNT() > 0;
    DELETE FROM BMS_DealerMultiplier WHERE FK_DealerId = pPK_DealerId;
    DELETE FROM BMS_DealerUserMapping WHERE FK_DealerId = pPK_DealerId;
    SELECT vIsSuccess AS IsSuccess, IF(vIsSuccess, 'Dealer deleted successfully.', 'Dealer not found.') AS Msg;
END$$

CREATE PROCEDURE GetDealerMultiplierListDealerWiseAnd(IN pDealerName VARCHAR(100))
BEGIN
    SELECT m.PK_SetMultipleId, m.DrawName AS draw, m.multiple, m.basis, m.MultipleHaruf, m.status,
           IF(m.status, 'ACTIVE', 'INACTIVE') AS StatusText
    FROM BMS_DealerMultiplier m JOIN BMS_DealerMaster d ON d.PK_DealerId = m.FK_DealerId
    WHERE d.DealerName = pDealerName ORDER BY m.PK_SetMultipleId;
END$$

CREATE PROCEDURE MultiplierBasisInsertUpdateAnd(IN pPK_SetMultipleId INT, IN pDealerName VARCHAR(100),
    IN pDrawName VARCHAR(68), IN pMultiple VARCHAR(10), IN pBasis VARCHAR(10), IN pStatus BOOLEAN, IN pMultipleHaruf VARCHAR(10))
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    DECLARE vDealerId INT;
    SELECT PK_DealerId INTO vDealerId FROM BMS_DealerMaster WHERE DealerName = pDealerName LIMIT 1;
    IF pMultiple NOT REGEXP '^[0-9]{1,3}$' OR pBasis NOT REGEXP '^[0-9]{1,3}$' OR pMultipleHaruf NOT REGEXP '^[0-9]{1,9}$'
       OR pMultiple > 255 OR pBasis > 100 THEN
        SET vMsg = 'Multiplier, basis and haruf multiplier should be numbers.';
    ELSEIF vDealerId IS NULL THEN
        SET vMsg = 'Dealer not found.';
    ELSE
        INSERT INTO BMS_DealerMultiplier (FK_DealerId, DrawName, multiple, basis, MultipleHaruf, status)
        VALUES (vDealerId, pDrawName, pMultiple, pBasis, pMultipleHaruf, pStatus)
        ON DUPLICATE KEY UPDATE multiple = pMultiple, basis = pBasis, MultipleHaruf = pMultipleHaruf, status = pStatus;
        SET vIsSuccess = TRUE, vMsg = 'Multiplier saved successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

CREATE PROCEDURE BMSD_GetAllClientAnd()
BEGIN
    SELECT PK_ClientId, FK_DealerId, ClientName, UserId, Password, PhoneNumbers, Commission, IsActive, AvailableCreditPoints
    FROM BMSD_ClientMaster ORDER BY PK_ClientId;
END$$

CREATE PROCEDURE BMSD_InsertUpdateClientAnd(IN pPK_ClientId INT, IN pFK_DealerId INT, IN pClientName VARCHAR(100),
    IN pUserId VARCHAR(100), IN pPassword VARCHAR(50), IN pPhoneNumbers VARCHAR(20), IN pCommission TINYINT UNSIGNED,
    IN pIsActive BOOLEAN, IN pAvailableCreditPoints INT)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    IF EXISTS (SELECT 1 FROM BMSD_ClientMaster WHERE FK_DealerId = pFK_DealerId AND ClientName = pClientName
               AND PK_ClientId <> pPK_ClientId) THEN
        SET vMsg = 'Client already exists.';
    ELSEIF pPK_ClientId = 0 THEN
        INSERT INTO BMSD_ClientMaster (FK_DealerId, ClientName, UserId, Password, PhoneNumbers, Commission, IsActive, AvailableCreditPoints)
        VALUES (pFK_DealerId, pClientName, pUserId, pPassword, pPhoneNumbers, pCommission, pIsActive, pAvailableCreditPoints);
        SET vIsSuccess = TRUE, vMsg = 'Client saved successfully.';
    ELSE
        UPDATE BMSD_ClientMaster SET ClientName = pClientName, UserId = pUserId, PhoneNumbers = pPhoneNumbers,
            Commission = pCommission, IsActive = pIsActive
        WHERE PK_ClientId = pPK_ClientId;
        SET vIsSuccess = TRUE, vMsg = 'Client updated successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

CREATE PROCEDURE BMSD_DeleteClientAndDrawDetailsAnd(IN pPK_ClientId INT)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DELETE FROM BMSD_ClientMaster WHERE PK_ClientId = pPK_ClientId;
    SET vIsSuccess = ROW_COUNT() > 0;
    DELETE FROM BMSD_ClientMultiplier WHERE FK_ClientId = pPK_ClientId;
    SELECT vIsSuccess AS IsSuccess, IF(vIsSuccess, 'Client deleted successfully.', 'Client not found.') AS Msg;
END$$

CREATE PROCEDURE GetDealerMultiplierListClientWiseAnd(IN pPK_ClientId INT)
BEGIN
    SELECT PK_SetMultiplierId, DrawName, Multiplier, Basis, MultiplierHaruf, IsActive,
           IF(IsActive, 'ACTIVE', 'INACTIVE') AS StatusText
    FROM BMSD_ClientMultiplier WHERE FK_ClientId = pPK_ClientId ORDER BY PK_SetMultiplierId;
END$$

CREATE PROCEDURE BMSD_ClientMultiplierBasisInsertUpdateAnd(IN pPK_SetMultiplierId INT, IN pPK_ClientId INT,
    IN pDrawName VARCHAR(68), IN pMultiplier VARCHAR(10), IN pBasis VARCHAR(10), IN pMultiplierHaruf VARCHAR(10), IN pIsActive BOOLEAN)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    IF pMultiplier NOT REGEXP '^[0-9]{1,3}$' OR pBasis NOT REGEXP '^[0-9]{1,3}$' OR pMultiplierHaruf NOT REGEXP '^[0-9]{1,9}$'
       OR pMultiplier > 255 OR pBasis > 100 THEN
        SET vMsg = 'Multiplier, basis and haruf multiplier should be numbers.';
    ELSE
        INSERT INTO BMSD_ClientMultiplier (FK_ClientId, DrawName, Multiplier, Basis, MultiplierHaruf, IsActive)
        VALUES (pPK_ClientId, pDrawName, pMultiplier, pBasis, pMultiplierHaruf, pIsActive)
        ON DUPLICATE KEY UPDATE Multiplier = pMultiplier, Basis = pBasis, MultiplierHaruf = pMultiplierHaruf, IsActive = pIsActive;
        SET vIsSuccess = TRUE, vMsg = 'Multiplier saved successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

-- Time left until the app's entries for a draw close (its client end time, on the draw's date
-- or the day after); negative once closed.
CREATE FUNCTION RemainingTimeOfDraw(pDrawId INT) RETURNS TIME
READS SQL DATA
BEGIN
    RETURN (SELECT TIMEDIFF(TIMESTAMP(STR_TO_DATE(d.drawdate, '%d/%m/%Y') + INTERVAL COALESCE(b.IsEndToTomorrowClient, 0) DAY,
                                      COALESCE(b.endtimeClient, '00:00:00')), NOW())
            FROM lt_drawmaster d LEFT JOIN BMS_DrawBlocking b ON b.DrawName = d.DrawName
            WHERE d.PK_DrawId = pDrawId);
END$$

-- A dealer's credit left: his credit points less the sheets of his contests not yet declared,
-- leaving out one sheet (the one being replaced).
CREATE FUNCTION DealerBalanceCredit(pDealerId INT, pExceptSheetId INT) RETURNS DECIMAL(18,2)
READS SQL DATA
BEGIN
    RETURN (SELECT d.CreditPoints - COALESCE((SELECT SUM(s.TotalBet) FROM BMS_SheetDetails s
                JOIN BMS_BetMaster m ON m.PK_BetId = s.FK_BetId
                JOIN lt_drawmaster w ON w.PK_DrawId = m.FK_DrawId
                WHERE m.FK_DealerId = pDealerId AND w.status = 1 AND s.PK_SheetDetailsId <> pExceptSheetId), 0)
            FROM BMS_DealerMaster d WHERE d.PK_DealerId = pDealerId);
END$$

-- The i-th of a space-separated list.
CREATE FUNCTION ListItem(pList LONGTEXT, pIndex INT) RETURNS VARCHAR(50)
DETERMINISTIC
BEGIN
    RETURN SUBSTRING_INDEX(SUBSTRING_INDEX(pList, ' ', pIndex), ' ', -1);
END$$

-- Stores a sheet's bets and calculation from the entry screens' XML (RootNode with
-- BetDetailsList and CalculationDetaillsList elements). An empty NumberC is stored as NULL.
CREATE PROCEDURE SaveSheetXml(IN pSheetId INT, IN pXml LONGTEXT)
BEGIN
    DECLARE vXml LONGTEXT DEFAULT REPLACE(pXml, '<NumberC />', '<NumberC>N</NumberC>');
    DECLARE vBets INT DEFAULT ExtractValue(vXml, 'count(/RootNode/BetDetailsList)');
    DECLARE vTypes, vNumbers, vNumbersC, vBetsList LONGTEXT;
    DECLARE vSingle, vAndar, vBahar, vCrossing, vJodi, vJodiCut, vTotal, vCalc, vCalcWithoutBasis LONGTEXT;
    SET vTypes = ExtractValue(vXml, '/RootNode/BetDetailsList/TypeID'),
        vNumbers = ExtractValue(vXml, '/RootNode/BetDetailsList/Number'),
        vNumbersC = ExtractValue(vXml, '/RootNode/BetDetailsList/NumberC'),
        vBetsList = ExtractValue(vXml, '/RootNode/BetDetailsList/Bet');
    INSERT INTO BMS_BetDetails (FK_SheetDetailsId, TypeID, Number, NumberC, Bet)
    SELECT pSheetId, ListItem(vTypes, seq), ListItem(vNumbers, seq), NULLIF(ListItem(vNumbersC, seq), 'N'), ListItem(vBetsList, seq)
    FROM seq_1_to_10000 WHERE seq <= vBets;

    SET vSingle = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/SingleBetValue'),
        vAndar = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/HarufAndarBetValue'),
        vBahar = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/HarufBaharBetValue'),
        vCrossing = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/CrossingBetValue'),
        vJodi = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/JodiBetValue'),
        vJodiCut = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/JodiCutBetValue'),
        vTotal = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/TotalBetValue'),
        vCalc = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/TotalCalculativeValue'),
        vCalcWithoutBasis = ExtractValue(vXml, '/RootNode/CalculationDetaillsList/TotalCalculativeValueWithoutBasis');
    INSERT INTO BMS_CalculationDetails
    SELECT pSheetId, seq - 1, ListItem(vSingle, seq), ListItem(vAndar, seq), ListItem(vBahar, seq), ListItem(vCrossing, seq),
           ListItem(vJodi, seq), ListItem(vJodiCut, seq), ListItem(vTotal, seq), ListItem(vCalc, seq), ListItem(vCalcWithoutBasis, seq)
    FROM seq_1_to_100;
END$$

CREATE PROCEDURE GetCurrentContest()
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DrawDate, COALESCE(number, 'ND') AS DeclaredResult
    FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

CREATE PROCEDURE GetRemainingTime(IN pPK_DrawId INT)
BEGIN
    SELECT RemainingTimeOfDraw(pPK_DrawId) AS RemainingTime;
END$$

-- Flags and rates go through typed variables so that they come back as bit, tinyint and int.
CREATE PROCEDURE GetRemainingTimeAndBasisMultipleHarufMultiple(IN pPK_DrawId INT, IN pFK_DealerId INT)
BEGIN
    DECLARE vAssigned, vUnlimited, vBlocking, vBlockingClient BOOLEAN DEFAULT FALSE;
    DECLARE vBasis, vMultiple, vCommission TINYINT UNSIGNED DEFAULT 0;
    DECLARE vMultipleHaruf, vBetId, vBalance INT DEFAULT 0;
    SELECT TRUE, m.basis, m.multiple, m.MultipleHaruf INTO vAssigned, vBasis, vMultiple, vMultipleHaruf
    FROM BMS_DealerMultiplier m JOIN lt_drawmaster d ON d.DrawName = m.DrawName
    WHERE d.PK_DrawId = pPK_DrawId AND m.FK_DealerId = pFK_DealerId AND m.status;
    SELECT commission, WalletUnlimitedStatus, FLOOR(DealerBalanceCredit(PK_DealerId, 0))
    INTO vCommission, vUnlimited, vBalance FROM BMS_DealerMaster WHERE PK_DealerId = pFK_DealerId;
    SELECT b.IsBlockingActive, b.IsBlockingActiveClient INTO vBlocking, vBlockingClient
    FROM BMS_DrawBlocking b JOIN lt_drawmaster d ON d.DrawName = b.DrawName WHERE d.PK_DrawId = pPK_DrawId;
    SELECT PK_BetId INTO vBetId FROM BMS_BetMaster WHERE FK_DrawId = pPK_DrawId AND FK_DealerId = pFK_DealerId;
    SELECT vBetId AS FK_BetId, RemainingTimeOfDraw(pPK_DrawId) AS RemainingTime, vBasis AS Basis, vMultiple AS Multiple,
           vMultipleHaruf AS MultipleHaruf, vCommission AS commission, vAssigned AS IsAssigendForContest,
           vUnlimited AS IsCreditUnlimited, vBalance AS BalanceCreditPoints, vBlockingClient AS IsBlockingActiveClient,
           vBlocking AS IsBlockingActive;
END$$

-- The active dealers with rates for the contest: all of them for an admin, the mapped ones for a job user.
CREATE PROCEDURE BMS_GetDealerForAdminOrUserRightWise(IN pFK_DrawId INT, IN pIsAdmin BOOLEAN, IN pFK_Uid INT)
BEGIN
    SELECT d.PK_DealerId, d.DealerName, COALESCE(b.PK_BetId, 0) AS FK_BetId,
           EXISTS (SELECT 1 FROM BMS_SheetDetails s WHERE s.FK_BetId = b.PK_BetId) AS IsPlayedOnce
    FROM BMS_DealerMaster d
    JOIN lt_drawmaster w ON w.PK_DrawId = pFK_DrawId
    JOIN BMS_DealerMultiplier m ON m.FK_DealerId = d.PK_DealerId AND m.DrawName = w.DrawName AND m.status
    LEFT JOIN BMS_BetMaster b ON b.FK_DrawId = pFK_DrawId AND b.FK_DealerId = d.PK_DealerId
    WHERE d.status AND (pIsAdmin OR d.PK_DealerId IN (SELECT FK_DealerId FROM BMS_DealerUserMapping WHERE FK_UserId = pFK_Uid))
    ORDER BY d.DealerName;
END$$

CREATE PROCEDURE BetDetailsAndCalculationInsertUpdateAndroidAppWithCreditLimit(IN pFK_DrawId INT, IN pFK_DealerId INT,
    IN pXml LONGTEXT, IN pBasis TINYINT UNSIGNED, IN pUserName VARCHAR(100), IN pSheetNumber TINYINT UNSIGNED,
    IN pIsNewSheet BOOLEAN, IN pCommission TINYINT UNSIGNED, IN pTotalBet DOUBLE)
BEGIN
    DECLARE vBetId, vSheetId INT;
    DECLARE vSheetNumber TINYINT UNSIGNED DEFAULT pSheetNumber;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        SELECT 'The sheet could not be saved.|0' AS Result;
    END;
    SELECT PK_BetId INTO vBetId FROM BMS_BetMaster WHERE FK_DrawId = pFK_DrawId AND FK_DealerId = pFK_DealerId;
    IF NOT pIsNewSheet THEN
        SELECT PK_SheetDetailsId INTO vSheetId FROM BMS_SheetDetails WHERE FK_BetId = vBetId AND SheetNumber = pSheetNumber;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pFK_DrawId AND status = 1) THEN
        SELECT 'RESULT IS OUT FOR THIS CONTEST.|0' AS Result;
    ELSEIF NOT pIsNewSheet AND vSheetId IS NULL THEN
        SELECT 'No sheet found.|0' AS Result;
    ELSEIF NOT (SELECT WalletUnlimitedStatus FROM BMS_DealerMaster WHERE PK_DealerId = pFK_DealerId)
           AND pTotalBet > DealerBalanceCredit(pFK_DealerId, COALESCE(vSheetId, 0)) THEN
        SELECT 'You are exeeding your credit limit. Please check your credit|0' AS Result;
    ELSE
        START TRANSACTION;
        IF vBetId IS NULL THEN
            INSERT INTO BMS_BetMaster (FK_DrawId, FK_DealerId) VALUES (pFK_DrawId, pFK_DealerId);
            SET vBetId = LAST_INSERT_ID();
        END IF;
        IF pIsNewSheet THEN
            SELECT COALESCE(MAX(SheetNumber), 0) + 1 INTO vSheetNumber FROM BMS_SheetDetails WHERE FK_BetId = vBetId;
            INSERT INTO BMS_SheetDetails (FK_BetId, SheetNumber, SheetDateTime, Basis, Commission, TotalBet, EntryBy)
            VALUES (vBetId, vSheetNumber, NOW(), pBasis, pCommission, pTotalBet, pUserName);
            SET vSheetId = LAST_INSERT_ID();
        ELSE
            UPDATE BMS_SheetDetails SET SheetDateTime = NOW(), Basis = pBasis, Commission = pCommission,
                TotalBet = pTotalBet, EntryBy = pUserName WHERE PK_SheetDetailsId = vSheetId;
            DELETE FROM BMS_BetDetails WHERE FK_SheetDetailsId = vSheetId;
            DELETE FROM BMS_CalculationDetails WHERE FK_SheetDetailsId = vSheetId;
        END IF;
        CALL SaveSheetXml(vSheetId, pXml);
        COMMIT;
        SELECT CONCAT('Sheet ', vSheetNumber, ' submitted successfully.|1') AS Result;
    END IF;
END$$

CREATE PROCEDURE BMSD_GetCurrentContestClientPlay()
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DrawDate, COALESCE(number, '--') AS DeclaredResult
    FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

CREATE PROCEDURE BMSD_GetAllClientsDrawWise(IN pFK_DrawId INT)
BEGIN
    SELECT c.PK_ClientId, c.ClientName,
           EXISTS (SELECT 1 FROM BMS_SheetDetails s WHERE s.FK_ClientId = c.PK_ClientId AND s.FK_DrawId = pFK_DrawId) AS IsPlayedOnce
    FROM BMSD_ClientMaster c
    JOIN lt_drawmaster w ON w.PK_DrawId = pFK_DrawId
    JOIN BMSD_ClientMultiplier m ON m.FK_ClientId = c.PK_ClientId AND m.DrawName = w.DrawName AND m.IsActive
    WHERE c.IsActive ORDER BY c.ClientName;
END$$

CREATE PROCEDURE BMSD_GetRemainingTimeAndBasisMultipleHarufMultipleForClient(IN pFK_DrawId INT, IN pFK_ClientId INT)
BEGIN
    DECLARE vAssigned, vBlockingClient BOOLEAN DEFAULT FALSE;
    DECLARE vBasis, vMultiplier, vCommission TINYINT UNSIGNED DEFAULT 0;
    DECLARE vMultiplierHaruf INT DEFAULT 0;
    SELECT TRUE, m.Basis, m.Multiplier, m.MultiplierHaruf INTO vAssigned, vBasis, vMultiplier, vMultiplierHaruf
    FROM BMSD_ClientMultiplier m JOIN lt_drawmaster d ON d.DrawName = m.DrawName
    WHERE d.PK_DrawId = pFK_DrawId AND m.FK_ClientId = pFK_ClientId AND m.IsActive;
    SELECT Commission INTO vCommission FROM BMSD_ClientMaster WHERE PK_ClientId = pFK_ClientId;
    SELECT b.IsBlockingActiveClient INTO vBlockingClient
    FROM BMS_DrawBlocking b JOIN lt_drawmaster d ON d.DrawName = b.DrawName WHERE d.PK_DrawId = pFK_DrawId;
    SELECT RemainingTimeOfDraw(pFK_DrawId) AS RemainingTime, vBasis AS Basis, vMultiplier AS Multiplier,
           vMultiplierHaruf AS MultiplierHaruf, vCommission AS commission, vBlockingClient AS IsBlockingActiveClient,
           vAssigned AS IsAssigendForContest;
END$$

CREATE PROCEDURE BMSD_BetDetailsAndCalculationInsertUpdateAnd(IN pFK_DrawId INT, IN pFK_DealerId INT, IN pFK_ClientId INT,
    IN pXml LONGTEXT, IN pBasis TINYINT UNSIGNED, IN pCommission TINYINT UNSIGNED, IN pTotalBet DOUBLE)
BEGIN
    DECLARE vSheetId INT;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        SELECT 'The entries could not be saved.|0' AS Result;
    END;
    IF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pFK_DrawId AND status = 1) THEN
        SELECT 'RESULT IS OUT FOR THIS CONTEST.|0' AS Result;
    ELSE
        START TRANSACTION;
        SELECT PK_SheetDetailsId INTO vSheetId FROM BMS_SheetDetails WHERE FK_ClientId = pFK_ClientId AND FK_DrawId = pFK_DrawId;
        IF vSheetId IS NULL THEN
            INSERT INTO BMS_SheetDetails (FK_ClientId, FK_DrawId, SheetNumber, SheetDateTime, Basis, Commission, TotalBet, EntryBy)
            VALUES (pFK_ClientId, pFK_DrawId, 1, NOW(), pBasis, pCommission, pTotalBet, pFK_DealerId);
            SET vSheetId = LAST_INSERT_ID();
        ELSE
            UPDATE BMS_SheetDetails SET SheetDateTime = NOW(), Basis = pBasis, Commission = pCommission, TotalBet = pTotalBet
            WHERE PK_SheetDetailsId = vSheetId;
            DELETE FROM BMS_BetDetails WHERE FK_SheetDetailsId = vSheetId;
            DELETE FROM BMS_CalculationDetails WHERE FK_SheetDetailsId = vSheetId;
        END IF;
        CALL SaveSheetXml(vSheetId, pXml);
        COMMIT;
        SELECT 'Entries submitted successfully.|1' AS Result;
    END IF;
END$$

CREATE PROCEDURE BMS_GetPlayedDealerForAdminOrUserRightWise(IN pFK_DrawId INT, IN pIsAdmin BOOLEAN, IN pFK_Uid INT)
BEGIN
    DECLARE vPlayed BOOLEAN DEFAULT TRUE;
    SELECT d.PK_DealerId, d.DealerName, b.PK_BetId AS FK_BetId, vPlayed AS IsPlayedOnce
    FROM BMS_BetMaster b JOIN BMS_DealerMaster d ON d.PK_DealerId = b.FK_DealerId
    WHERE b.FK_DrawId = pFK_DrawId AND EXISTS (SELECT 1 FROM BMS_SheetDetails s WHERE s.FK_BetId = b.PK_BetId)
      AND (pIsAdmin OR d.PK_DealerId IN (SELECT FK_DealerId FROM BMS_DealerUserMapping WHERE FK_UserId = pFK_Uid))
    ORDER BY d.DealerName;
END$$

CREATE PROCEDURE BMS_GetPlayedDealerGameSheetListByBetId(IN pFK_BetId INT)
BEGIN
    SELECT PK_SheetDetailsId, SheetNumber,
           CONCAT('SHEET ', SheetNumber, ' - ', DATE_FORMAT(SheetDateTime, '%d/%m/%Y %h:%i:%s %p')) AS SheetDateTime
    FROM BMS_SheetDetails WHERE FK_BetId = pFK_BetId ORDER BY SheetNumber;
END$$

CREATE PROCEDURE BMS_GetBetDetailsForEditEntries(IN pFK_BetId INT, IN pSheetNumber TINYINT UNSIGNED)
BEGIN
    SELECT CASE d.TypeID WHEN 1 THEN LPAD(d.Number, 2, '0') WHEN 2 THEN CAST(d.Number AS CHAR) ELSE REPEAT(d.Number, 3) END AS NumberText,
           d.Bet
    FROM BMS_BetDetails d JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId
    WHERE s.FK_BetId = pFK_BetId AND s.SheetNumber = pSheetNumber AND d.TypeID <= 3;
END$$

CREATE PROCEDURE BMS_DeleteBetDetailsDrawDealerSheetWise(IN pFK_BetId INT, IN pSheetNumber TINYINT UNSIGNED)
BEGIN
    DECLARE vSheetId INT;
    SELECT s.PK_SheetDetailsId INTO vSheetId FROM BMS_SheetDetails s JOIN BMS_BetMaster b ON b.PK_BetId = s.FK_BetId
    JOIN lt_drawmaster d ON d.PK_DrawId = b.FK_DrawId
    WHERE s.FK_BetId = pFK_BetId AND s.SheetNumber = pSheetNumber AND d.status = 1;
    IF vSheetId IS NULL THEN
        SELECT 'No open sheet found.|0' AS Result;
    ELSE
        DELETE FROM BMS_BetDetails WHERE FK_SheetDetailsId = vSheetId;
        DELETE FROM BMS_CalculationDetails WHERE FK_SheetDetailsId = vSheetId;
        DELETE FROM BMS_SheetDetails WHERE PK_SheetDetailsId = vSheetId;
        SELECT CONCAT('Sheet ', pSheetNumber, ' deleted successfully.|1') AS Result;
    END IF;
END$$

DELIMITER ;

-- Results: temporary results, declaring and rolling back a contest's result, P/L reports.

-- A trial number for an open contest; the temporary P/L report shows what it would give.
CREATE TABLE BMS_TemporaryResult (
    PK_TemporaryResultId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DrawId INT NOT NULL UNIQUE,
    DeclaredNumber VARCHAR(2) NOT NULL,
    DeclaredOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Each dealer's figures in a declared contest, written by DeclareContest's INSERT without a column
-- list: the 10 visible columns in this order, all sent as text. IsBasisDealer comes as 'True'/'False'
-- (text, since 'True' would not go into a BOOLEAN); IsBasis is it as a flag.
CREATE TABLE lt_pl_details (
    sno INT AUTO_INCREMENT PRIMARY KEY INVISIBLE,
    name VARCHAR(80) NOT NULL,                      -- draw key "<DrawName>_<dd/MM/yyyy>"
    dealer_name VARCHAR(100) NOT NULL,
    total_amt DOUBLE NOT NULL DEFAULT 0,            -- total bet
    balance_amt VARCHAR(60) NOT NULL DEFAULT '',    -- K "bet(pays)"
    remarks VARCHAR(60) NOT NULL DEFAULT '',        -- H "bet(pays)"
    pl DECIMAL(18,2) NOT NULL DEFAULT 0,            -- the house's profit/loss
    ClosingBalance DOUBLE NOT NULL DEFAULT 0,       -- basis %
    pl_calpoints DECIMAL(18,2) NOT NULL DEFAULT 0,  -- profit/loss without basis
    IsBasisDealer VARCHAR(5) NOT NULL DEFAULT 'False',
    Commission VARCHAR(10) NOT NULL DEFAULT '0',
    IsBasis BOOLEAN AS (IsBasisDealer = 'True') VIRTUAL INVISIBLE,
    KEY (name)
);

-- A dealer's automatic account credit: CreditAmount is booked on his balance at each declare of a
-- contest whose date falls in StartDate..EndDate (no EndDate: open-ended).
CREATE TABLE BMS_DealerAutoAccountCreditSettings (
    PK_AutoAccountCreditSettingId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DealerId INT NOT NULL,
    CreditAmount INT NOT NULL,
    StartDate DATE NOT NULL,
    EndDate DATE NULL,
    IsActive BOOLEAN NOT NULL DEFAULT 1
);

-- The automatic credits booked by a declare (from its XML).
CREATE TABLE BMS_DealerAutoAccountCreditTrack_Mst (
    PK_AutoAccountCreditTrackId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DealerId INT NOT NULL,
    DrawDate VARCHAR(10) NOT NULL,
    FK_DrawId INT NOT NULL,
    CreditAmount INT NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    KEY (FK_DrawId)
);

-- The credit a declare gave back to a limited-wallet dealer (from its XML's CreditPointDetails):
-- CreditPoints = his total bet - the house's P/L. While a contest is open its sheets are held out
-- of his credit (DealerBalanceCredit); once declared they no longer are, so AppliedPoints =
-- CreditPoints - TotalBet is added to BMS_DealerMaster.CreditPoints (and taken off by a rollback).
CREATE TABLE BMS_DealerCreditPointDetails (
    PK_CreditPointDetailsId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DrawId INT NOT NULL,
    FK_DealerId INT NOT NULL,
    CreditPoints DECIMAL(18,2) NOT NULL,
    TotalBet DECIMAL(18,2) NOT NULL,
    AppliedPoints DECIMAL(18,2) NOT NULL,
    KEY (FK_DrawId)
);

DELIMITER $$

-- A number as the "a(b)" cells show it: at most 2 decimals, no trailing zeros.
CREATE FUNCTION NumText(pValue DOUBLE) RETURNS VARCHAR(40)
DETERMINISTIC
BEGIN
    DECLARE vText VARCHAR(40) DEFAULT CAST(ROUND(COALESCE(pValue, 0), 2) + 0e0 AS CHAR);
    RETURN IF(LOCATE('.', vText) > 0, TRIM(TRAILING '.' FROM TRIM(TRAILING '0' FROM vText)), vText);
END$$

-- The open draw or, failing that, the declared one of a draw key "<DrawName>_<dd/MM/yyyy>".
CREATE FUNCTION DrawIdOfKey(pDrawKey VARCHAR(80)) RETURNS INT
READS SQL DATA
BEGIN
    RETURN (SELECT PK_DrawId FROM lt_drawmaster WHERE name = pDrawKey AND NOT IsDeleted
            ORDER BY status DESC, PK_DrawId DESC LIMIT 1);
END$$

-- Fills tmpResultRows with a contest's figures if pNumber (two digits) wins: one row per dealer
-- from the dealer sheets or, given pClientsOfDealerId, one row per client of that dealer from
-- the client sheets. ProfitLoss is the house's: the sum of the sheets' TotalCalculativeValue at
-- the number (and WithoutBasis likewise). K and H are "bet(pays)": the bet on the number (single,
-- jodi, jodi cut, crossing) with what it pays at the multiplier, and the haruf bet on its digits
-- (andar on the first, bahar on the second) with what it pays at the haruf multiplier.
-- Any other pNumber gives no rows.
CREATE PROCEDURE FillResultRows(IN pDrawId INT, IN pNumber VARCHAR(10), IN pClientsOfDealerId INT)
BEGIN
    DECLARE vNumber TINYINT UNSIGNED DEFAULT IF(pNumber REGEXP '^[0-9]{2}$', pNumber, NULL);
    DECLARE vDrawName VARCHAR(68);
    SELECT DrawName INTO vDrawName FROM lt_drawmaster WHERE PK_DrawId = pDrawId;
    DROP TEMPORARY TABLE IF EXISTS tmpResultRows;
    CREATE TEMPORARY TABLE tmpResultRows (
        RowName VARCHAR(100), ProfitLoss DOUBLE, Number VARCHAR(2), TotalBet DOUBLE, K VARCHAR(60), H VARCHAR(60),
        Basis DOUBLE, FK_DealerId INT, IsWalletUnlimited BOOLEAN, TotalCalculativeValueWithoutBasis DOUBLE,
        IsDenaWork BOOLEAN, Commission TINYINT UNSIGNED, IsBasisDealer BOOLEAN, IsVIP BOOLEAN,
        UserName VARCHAR(100), SheetTime VARCHAR(30));
    IF pClientsOfDealerId IS NULL THEN
        INSERT INTO tmpResultRows
        SELECT d.DealerName, ROUND(SUM(c.TotalCalculativeValue), 2), pNumber, SUM(s.TotalBet),
               CONCAT(NumText(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue)), '(',
                      NumText(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue) * COALESCE(MAX(m2.multiple), 0)), ')'),
               CONCAT(NumText(SUM(c.HarufAndarBetValue + c.HarufBaharBetValue) * 10), '(',
                      NumText(SUM(c.HarufAndarBetValue + c.HarufBaharBetValue) * 10 * COALESCE(MAX(m2.MultipleHaruf), 0)), ')'),
               MAX(s.Basis), d.PK_DealerId, d.WalletUnlimitedStatus, ROUND(SUM(c.TotalCalculativeValueWithoutBasis), 2),
               d.IsDenaWork, d.commission, d.IsDenaWork, d.IsVIP,
               SUBSTRING_INDEX(GROUP_CONCAT(COALESCE(s.EntryBy, '') ORDER BY s.SheetDateTime DESC, s.SheetNumber DESC SEPARATOR '\n'), '\n', 1),
               DATE_FORMAT(MAX(s.SheetDateTime), '%d/%m/%Y %h:%i %p')
        FROM BMS_BetMaster m
        JOIN BMS_DealerMaster d ON d.PK_DealerId = m.FK_DealerId
        JOIN BMS_SheetDetails s ON s.FK_BetId = m.PK_BetId
        JOIN BMS_CalculationDetails c ON c.FK_SheetDetailsId = s.PK_SheetDetailsId AND c.Number = vNumber
        LEFT JOIN BMS_DealerMultiplier m2 ON m2.FK_DealerId = d.PK_DealerId AND m2.DrawName = vDrawName
        WHERE m.FK_DrawId = pDrawId
        GROUP BY d.PK_DealerId, d.DealerName, d.WalletUnlimitedStatus, d.IsDenaWork, d.commission, d.IsVIP;
    ELSE
        INSERT INTO tmpResultRows
        SELECT cl.ClientName, ROUND(SUM(c.TotalCalculativeValue), 2), pNumber, SUM(s.TotalBet),
               CONCAT(NumText(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue)), '(',
                      NumText(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue) * COALESCE(MAX(m2.Multiplier), 0)), ')'),
               CONCAT(NumText(SUM(c.HarufAndarBetValue + c.HarufBaharBetValue) * 10), '(',
                      NumText(SUM(c.HarufAndarBetValue + c.HarufBaharBetValue) * 10 * COALESCE(MAX(m2.MultiplierHaruf), 0)), ')'),
               MAX(s.Basis), cl.FK_DealerId, TRUE, ROUND(SUM(c.TotalCalculativeValueWithoutBasis), 2),
               FALSE, cl.Commission, FALSE, FALSE, cl.ClientName,
               DATE_FORMAT(MAX(s.SheetDateTime), '%d/%m/%Y %h:%i %p')
        FROM BMSD_ClientMaster cl
        JOIN BMS_SheetDetails s ON s.FK_ClientId = cl.PK_ClientId AND s.FK_DrawId = pDrawId
        JOIN BMS_CalculationDetails c ON c.FK_SheetDetailsId = s.PK_SheetDetailsId AND c.Number = vNumber
        LEFT JOIN BMSD_ClientMultiplier m2 ON m2.FK_ClientId = cl.PK_ClientId AND m2.DrawName = vDrawName
        WHERE cl.FK_DealerId = pClientsOfDealerId
        GROUP BY cl.PK_ClientId, cl.ClientName, cl.FK_DealerId, cl.Commission;
    END IF;
END$$

-- The open contests; DrawDate and CurrentDrawDate are the open draw's date (dd/MM/yyyy).
CREATE PROCEDURE GetCurrentContestWithDateAnd()
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DrawDate, drawdate AS CurrentDrawDate, COALESCE(number, 'ND') AS DeclaredResult
    FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

-- T0: the draw's id (none: no such draw); T1: whether its result is declared (always one row);
-- T2: the dealers, name and sno (= PK_DealerId = lt_dealer_balance.dealer_sno).
CREATE PROCEDURE ValidateContestDataExistanceAnd(IN pDrawKey VARCHAR(80))
BEGIN
    DECLARE vDrawId INT DEFAULT DrawIdOfKey(pDrawKey);
    DECLARE vDeclared BOOLEAN DEFAULT FALSE;
    SELECT status = 0 AND number IS NOT NULL INTO vDeclared FROM lt_drawmaster WHERE PK_DrawId = vDrawId;
    SELECT PK_DrawId FROM lt_drawmaster WHERE PK_DrawId = vDrawId;
    SELECT vDeclared AS IsDeclared;
    SELECT DealerName AS name, PK_DealerId AS sno FROM BMS_DealerMaster ORDER BY PK_DealerId;
END$$

-- Undoes a declared draw's result: refused while the next day's draw of the contest has entries
-- or a result. Deletes that next-day draw, the draw's balance rows (the same dealers' later balance
-- rows are corrected by what the draw had changed), its P/L rows, its auto-credit rows and the
-- credit it gave back; the draw is open again without a number.
CREATE PROCEDURE RollBackDrawResult(IN pDrawId INT, OUT pMsg VARCHAR(300), OUT pDone BOOLEAN)
BEGIN
    DECLARE vName, vNextName VARCHAR(80);
    DECLARE vDrawName VARCHAR(68);
    DECLARE vDrawDate VARCHAR(10);
    DECLARE vNextId INT;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        GET DIAGNOSTICS CONDITION 1 pMsg = MESSAGE_TEXT;
        ROLLBACK;
        SET pDone = FALSE;
    END;
    SET pDone = FALSE, pMsg = NULL;
    SELECT name, DrawName, drawdate INTO vName, vDrawName, vDrawDate FROM lt_drawmaster WHERE PK_DrawId = pDrawId;
    SET vNextName = CONCAT(vDrawName, '_', DATE_FORMAT(STR_TO_DATE(vDrawDate, '%d/%m/%Y') + INTERVAL 1 DAY, '%d/%m/%Y'));
    SET vNextId = DrawIdOfKey(vNextName);
    IF vNextId IS NOT NULL AND ((SELECT status FROM lt_drawmaster WHERE PK_DrawId = vNextId) <> 1
            OR EXISTS (SELECT 1 FROM BMS_BetMaster WHERE FK_DrawId = vNextId)
            OR EXISTS (SELECT 1 FROM BMS_SheetDetails WHERE FK_DrawId = vNextId)) THEN
        SET pMsg = CONCAT('The contest of the next day (', vNextName, ') has entries or a result: roll back is not possible.');
    ELSE
        DROP TEMPORARY TABLE IF EXISTS tmpBalanceDelta;
        CREATE TEMPORARY TABLE tmpBalanceDelta (dealer_sno INT PRIMARY KEY, FirstSno INT, LastSno INT, Delta DECIMAL(18,2));
        DROP TEMPORARY TABLE IF EXISTS tmpBalanceWbRows;
        CREATE TEMPORARY TABLE tmpBalanceWbRows (sno INT PRIMARY KEY);
        START TRANSACTION;
        -- Later balance rows of the draw's dealers were built on its balance: take its change off them
        -- (balance_wb only on each later draw's P/L row, the first of its dealer and draw).
        INSERT INTO tmpBalanceDelta
        SELECT dealer_sno, MIN(sno), MAX(sno), 0 FROM lt_dealer_balance WHERE FK_DrawId = pDrawId GROUP BY dealer_sno;
        UPDATE tmpBalanceDelta t SET Delta = (SELECT b.balance_amt FROM lt_dealer_balance b WHERE b.sno = t.LastSno)
            - COALESCE((SELECT p.balance_amt FROM lt_dealer_balance p WHERE p.dealer_sno = t.dealer_sno AND p.sno < t.FirstSno
                        ORDER BY p.sno DESC LIMIT 1), 0);
        INSERT INTO tmpBalanceWbRows
        SELECT MIN(b.sno) FROM lt_dealer_balance b JOIN tmpBalanceDelta t ON t.dealer_sno = b.dealer_sno AND b.sno > t.LastSno
        WHERE b.FK_DrawId IS NOT NULL GROUP BY b.dealer_sno, b.FK_DrawId;
        UPDATE lt_dealer_balance b JOIN tmpBalanceDelta t ON t.dealer_sno = b.dealer_sno AND b.sno > t.LastSno
        LEFT JOIN tmpBalanceWbRows w ON w.sno = b.sno
        SET b.balance_wb = IF(w.sno IS NULL, b.balance_wb, b.balance_wb - t.Delta),
            b.total_amt = b.total_amt - t.Delta, b.balance_amt = b.balance_amt - t.Delta;
        DELETE FROM lt_dealer_balance WHERE FK_DrawId = pDrawId;
        DELETE FROM lt_pl_details WHERE name = vName;
        UPDATE BMS_DealerMaster d JOIN BMS_DealerCreditPointDetails c ON c.FK_DealerId = d.PK_DealerId AND c.FK_DrawId = pDrawId
        SET d.CreditPoints = d.CreditPoints - c.AppliedPoints;
        DELETE FROM BMS_DealerCreditPointDetails WHERE FK_DrawId = pDrawId;
        DELETE FROM BMS_DealerAutoAccountCreditTrack_Mst WHERE FK_DrawId = pDrawId;
        IF vNextId IS NOT NULL THEN
            DELETE FROM BMS_TemporaryResult WHERE FK_DrawId = vNextId;
            DELETE FROM lt_drawmaster WHERE PK_DrawId = vNextId;
        END IF;
        UPDATE lt_drawmaster SET status = 1, number = NULL WHERE PK_DrawId = pDrawId;
        COMMIT;
        SET pDone = TRUE, pMsg = 'Result rolled back successfully.';
    END IF;
END$$

-- Called before every declare: undoes an earlier declaration of the draw; an open draw has
-- nothing to undo (success). Answers [0] message, [1] success.
CREATE PROCEDURE RollBackWinningNumberNew(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10), IN pFK_DrawId INT)
BEGIN
    DECLARE vMsg VARCHAR(300);
    DECLARE vDone BOOLEAN DEFAULT FALSE;
    DECLARE vStatus INT;
    SELECT status INTO vStatus FROM lt_drawmaster
    WHERE PK_DrawId = pFK_DrawId AND name = CONCAT(pDrawName, '_', pDrawDate) AND NOT IsDeleted;
    IF vStatus IS NULL THEN
        SET vMsg = 'Contest not found.';
    ELSEIF vStatus = 1 THEN
        SET vMsg = 'No declared result to roll back.', vDone = TRUE;
    ELSE
        CALL RollBackDrawResult(pFK_DrawId, vMsg, vDone);
    END IF;
    SELECT vMsg AS Msg, vDone AS IsSuccess;
END$$

-- The Rollback button: undoes the draw's declared result. Answers [0] message, [1] success.
CREATE PROCEDURE RollBackWinningNumberOneByOne(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10), IN pFK_DrawId INT)
BEGIN
    DECLARE vMsg VARCHAR(300);
    DECLARE vDone BOOLEAN DEFAULT FALSE;
    DECLARE vStatus INT;
    SELECT status INTO vStatus FROM lt_drawmaster
    WHERE PK_DrawId = pFK_DrawId AND name = CONCAT(pDrawName, '_', pDrawDate) AND NOT IsDeleted;
    IF vStatus IS NULL THEN
        SET vMsg = 'Contest not found.';
    ELSEIF vStatus = 1 THEN
        SET vMsg = 'The result of this contest is not declared.';
    ELSE
        CALL RollBackDrawResult(pFK_DrawId, vMsg, vDone);
    END IF;
    SELECT vMsg AS Msg, vDone AS IsSuccess;
END$$

-- One row per dealer with sheets in the contest, figures if pWinningNumber wins (FillResultRows):
-- [0] DealerName, [1] ProfitLoss float, [2] Number, [3] TotalBet float, [4] K, [5] H, [6] Basis float,
-- then FK_DealerId, IsWalletUnlimited, TotalCalculativeValueWithoutBasis, IsDenaWork, Commission,
-- IsBasisDealer, IsVIP.
CREATE PROCEDURE LT_GetLedgerDetailsNewV2(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10), IN pWinningNumber VARCHAR(10))
BEGIN
    CALL FillResultRows(COALESCE(DrawIdOfKey(CONCAT(pDrawName, '_', pDrawDate)), 0), pWinningNumber, NULL);
    SELECT RowName AS DealerName, ProfitLoss, Number, TotalBet, K, H, Basis, FK_DealerId, IsWalletUnlimited,
           TotalCalculativeValueWithoutBasis, IsDenaWork, Commission, IsBasisDealer, IsVIP
    FROM tmpResultRows ORDER BY RowName;
END$$

-- The dealers whose automatic credit is active on the date (dd/MM/yyyy).
CREATE PROCEDURE GetDealerAutoAccountCreditSettingsActiveInSelectedDate(IN pDrawDate VARCHAR(10))
BEGIN
    SELECT FK_DealerId, CreditAmount FROM BMS_DealerAutoAccountCreditSettings
    WHERE IsActive AND STR_TO_DATE(pDrawDate, '%d/%m/%Y') BETWEEN StartDate AND COALESCE(EndDate, '9999-12-31')
    ORDER BY PK_AutoAccountCreditSettingId;
END$$

-- The 20 numbers that would cost the house least (the contest's dealer sheets): number, cal_value
-- (the points played on it: single, jodi, crossing), bet_sum (what it would pay out, haruf too),
-- ProfitLossBasis / ProfitLossBasisNB (the house's P/L with / without basis). None without sheets.
CREATE PROCEDURE GetMinimumPointDetailsAnd_new(IN pDrawKey VARCHAR(80))
BEGIN
    DECLARE vDrawId INT DEFAULT DrawIdOfKey(pDrawKey);
    SELECT ROW_NUMBER() OVER (ORDER BY x.bet_sum, x.ProfitLossBasis DESC, x.number) AS SN, x.number, x.cal_value, x.bet_sum,
           x.ProfitLossBasis, x.ProfitLossBasisNB
    FROM (SELECT LPAD(c.Number, 2, '0') AS number,
                 ROUND(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue), 2) AS cal_value,
                 ROUND(SUM(s.TotalBet - s.TotalBet * s.Commission / 100 - c.TotalCalculativeValueWithoutBasis), 2) AS bet_sum,
                 ROUND(SUM(c.TotalCalculativeValue), 2) AS ProfitLossBasis,
                 ROUND(SUM(c.TotalCalculativeValueWithoutBasis), 2) AS ProfitLossBasisNB
          FROM BMS_BetMaster m
          JOIN BMS_SheetDetails s ON s.FK_BetId = m.PK_BetId
          JOIN BMS_CalculationDetails c ON c.FK_SheetDetailsId = s.PK_SheetDetailsId
          WHERE m.FK_DrawId = vDrawId
          GROUP BY c.Number) x
    ORDER BY SN LIMIT 20;
END$$

-- Declared results, newest date first: DrawDate (dd/MM/yyyy), DrawName, DeclaredNumber.
CREATE PROCEDURE GetDrawWinningNumberHistory()
BEGIN
    SELECT drawdate AS DrawDate, DrawName, number AS DeclaredNumber
    FROM lt_drawmaster WHERE status = 0 AND number IS NOT NULL AND NOT IsDeleted
    ORDER BY STR_TO_DATE(drawdate, '%d/%m/%Y') DESC, DrawName;
END$$

-- One row per contest name: its latest declared draw (else its open one); Number "--" when none.
CREATE PROCEDURE GetContestListForPLReportAnd()
BEGIN
    SELECT d.PK_DrawId, d.DrawName, d.drawdate AS DrawDate, d.drawdate AS CurrentDrawDate,
           COALESCE(d.number, 'ND') AS DeclaredResult, COALESCE(d.number, '--') AS Number
    FROM lt_drawmaster d
    WHERE d.PK_DrawId = (SELECT x.PK_DrawId FROM lt_drawmaster x WHERE x.DrawName = d.DrawName AND NOT x.IsDeleted
                         ORDER BY x.status, STR_TO_DATE(x.drawdate, '%d/%m/%Y') DESC, x.PK_DrawId DESC LIMIT 1)
    ORDER BY d.DrawName;
END$$

-- The declared P/L of a contest and date, from lt_pl_details. T0: [0] DealerName, [1] TotalBet int,
-- [2] K, [3] H, [4] ProfitLoss decimal, [5] Basis tinyint, IsBasisDealer, IsVIP. T1: DeclaredNumber.
CREATE PROCEDURE GetLedgerDetailsReportNew_PL_V2_AND(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10))
BEGIN
    DECLARE vDrawKey VARCHAR(80) DEFAULT CONCAT(pDrawName, '_', pDrawDate);
    DROP TEMPORARY TABLE IF EXISTS tmpPLReport;
    CREATE TEMPORARY TABLE tmpPLReport (sno INT, DealerName VARCHAR(100), TotalBet INT, K VARCHAR(60), H VARCHAR(60),
        ProfitLoss DECIMAL(18,2), Basis TINYINT UNSIGNED, IsBasisDealer BOOLEAN, IsVIP BOOLEAN);
    INSERT INTO tmpPLReport
    SELECT p.sno, p.dealer_name, ROUND(p.total_amt), p.balance_amt, p.remarks, p.pl, ROUND(p.ClosingBalance), p.IsBasis,
           COALESCE(d.IsVIP, FALSE)
    FROM lt_pl_details p LEFT JOIN BMS_DealerMaster d ON d.DealerName = p.dealer_name
    WHERE p.name = vDrawKey;
    SELECT DealerName, TotalBet, K, H, ProfitLoss, Basis, IsBasisDealer, IsVIP FROM tmpPLReport ORDER BY sno;
    SELECT number AS DeclaredNumber FROM lt_drawmaster WHERE name = vDrawKey AND status = 0 AND NOT IsDeleted;
END$$

-- For the client P/L screen, one row per contest name: DrawDate and Number of its latest declared
-- draw (else its open one, Number "--"), CurrentDrawDate of its open draw.
CREATE PROCEDURE BMSD_GetCurrentContestWithDateAndDeclaredNumber(IN pUserName VARCHAR(100))
BEGIN
    SELECT d.PK_DrawId, d.DrawName, d.drawdate AS DrawDate, COALESCE(d.number, '--') AS Number,
           COALESCE(d.number, '--') AS DeclaredResult,
           COALESCE((SELECT o.drawdate FROM lt_drawmaster o WHERE o.DrawName = d.DrawName AND o.status = 1 AND NOT o.IsDeleted
                     ORDER BY o.PK_DrawId DESC LIMIT 1), d.drawdate) AS CurrentDrawDate
    FROM lt_drawmaster d
    WHERE d.PK_DrawId = (SELECT x.PK_DrawId FROM lt_drawmaster x WHERE x.DrawName = d.DrawName AND NOT x.IsDeleted
                         ORDER BY x.status, STR_TO_DATE(x.drawdate, '%d/%m/%Y') DESC, x.PK_DrawId DESC LIMIT 1)
    ORDER BY d.DrawName;
END$$

-- One row per client of the dealer with sheets in the contest, figures if pWinningNumber wins:
-- [0] ClientName, [1] ProfitLoss float, [2] Number, [3] TotalBet float, [4] K, [5] H, [6] Basis float, IsBasisDealer.
CREATE PROCEDURE BMSD_GetLedgerDetailsAnd(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10), IN pWinningNumber VARCHAR(10),
    IN pFK_DealerId INT)
BEGIN
    CALL FillResultRows(COALESCE(DrawIdOfKey(CONCAT(pDrawName, '_', pDrawDate)), 0), pWinningNumber, pFK_DealerId);
    SELECT RowName AS ClientName, ProfitLoss, Number, TotalBet, K, H, Basis, IsBasisDealer
    FROM tmpResultRows ORDER BY RowName;
END$$

-- The number declared for a contest on a date (dd-MM-yyyy), "--" when none.
CREATE PROCEDURE BMSD_GetNumberOnDrawDateSelectionAnd(IN pDrawDate VARCHAR(10), IN pDrawName VARCHAR(68))
BEGIN
    SELECT COALESCE((SELECT number FROM lt_drawmaster
                     WHERE name = CONCAT(pDrawName, '_', REPLACE(pDrawDate, '-', '/')) AND status = 0 AND NOT IsDeleted
                     ORDER BY PK_DrawId DESC LIMIT 1), '--') AS Number;
END$$

-- The open contests with their temporary result: PK_TemporaryResultId 0 and DeclaredResult ''
-- when none.
CREATE PROCEDURE BMS_GetContestListForTempResultDeclaration()
BEGIN
    SELECT COALESCE(t.PK_TemporaryResultId, 0) AS PK_TemporaryResultId, d.PK_DrawId, d.DrawName, d.drawdate AS DrawDate,
           COALESCE(t.DeclaredNumber, '--') AS DeclaredResult
    FROM lt_drawmaster d LEFT JOIN BMS_TemporaryResult t ON t.FK_DrawId = d.PK_DrawId
    WHERE d.status = 1 AND NOT d.IsDeleted ORDER BY d.PK_DrawId;
END$$

-- pIsRemove removes the temporary result pPK_TemporaryResultId; otherwise pDeclaredNumber (two
-- digits) becomes the open contest's temporary result.
CREATE PROCEDURE BMS_TempResultDeclarationInsertUpdate(IN pPK_TemporaryResultId INT, IN pPK_DrawId INT,
    IN pDeclaredNumber VARCHAR(10), IN pIsRemove BOOLEAN)
BEGIN
    DECLARE vIsSuccess BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(100);
    IF pIsRemove THEN
        DELETE FROM BMS_TemporaryResult WHERE PK_TemporaryResultId = pPK_TemporaryResultId;
        SET vIsSuccess = ROW_COUNT() > 0;
        SET vMsg = IF(vIsSuccess, 'Temporary result removed successfully.', 'Temporary result not found.');
    ELSEIF COALESCE(pDeclaredNumber, '') NOT REGEXP '^[0-9]{2}$' THEN
        SET vMsg = 'Entered number should be 2 Digit long.';
    ELSEIF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pPK_DrawId AND status = 1 AND NOT IsDeleted) THEN
        SET vMsg = 'Contest not found or its result is out.';
    ELSE
        INSERT INTO BMS_TemporaryResult (FK_DrawId, DeclaredNumber) VALUES (pPK_DrawId, pDeclaredNumber)
        ON DUPLICATE KEY UPDATE DeclaredNumber = pDeclaredNumber, DeclaredOn = NOW();
        SET vIsSuccess = TRUE, vMsg = 'Temporary result declared successfully.';
    END IF;
    SELECT vIsSuccess AS IsSuccess, vMsg AS Msg;
END$$

-- What each dealer's sheets would give if the temporary number won: [0] DealerName, [1] ProfitLoss
-- float, [2] Number, [3] TotalBet float, [4] K, [5] H, [6] Basis float, UserName and SheetTime (of
-- his latest sheet), IsBasisDealer, IsVIP. No rows without a two-digit number.
CREATE PROCEDURE LT_GetProfitLossReportTemporaryResult(IN pDrawName VARCHAR(68), IN pDrawDate VARCHAR(10),
    IN pDeclaredNumber VARCHAR(10), IN pPK_DrawId INT)
BEGIN
    CALL FillResultRows(pPK_DrawId, pDeclaredNumber, NULL);
    SELECT RowName AS DealerName, ProfitLoss, Number, TotalBet, K, H, Basis, UserName, SheetTime, IsBasisDealer, IsVIP
    FROM tmpResultRows ORDER BY RowName;
END$$

-- DeclareContest's declare, in one transaction: query1 closes the draw with its number, query2
-- opens the next day's draw (skipped when that draw exists), query3 adds the balance rows, query4
-- the P/L rows (query3/query4 without a SELECT, as the app sends them when it has no rows, are
-- skipped). Then the XML's BMS_DealerAutoAccountCreditTrack_Mst rows are stored and its
-- CreditPointDetails applied to the dealers' CreditPoints (see BMS_DealerCreditPointDetails).
-- Parameter names are the app's. Answers SuccessfullStatus and msg.
CREATE PROCEDURE BMS_DealerAccountDetailsUpdate(IN query1 LONGTEXT, IN query2 LONGTEXT, IN query3 LONGTEXT,
    IN query4 LONGTEXT, IN `Date` VARCHAR(10), IN xmlDoc LONGTEXT, IN DrawName VARCHAR(68), IN WinningNumber VARCHAR(10))
BEGIN
    DECLARE vDone BOOLEAN DEFAULT FALSE;
    DECLARE vMsg VARCHAR(500);
    DECLARE vDrawKey VARCHAR(80) DEFAULT CONCAT(DrawName, '_', `Date`);
    DECLARE vNextKey VARCHAR(80) DEFAULT CONCAT(DrawName, '_', DATE_FORMAT(STR_TO_DATE(`Date`, '%d/%m/%Y') + INTERVAL 1 DAY, '%d/%m/%Y'));
    DECLARE vNumber VARCHAR(10) DEFAULT WinningNumber;
    DECLARE vXml LONGTEXT DEFAULT COALESCE(NULLIF(TRIM(xmlDoc), ''), '<rootNode />');
    DECLARE vDrawId INT DEFAULT DrawIdOfKey(vDrawKey);
    DECLARE vQuery LONGTEXT;
    DECLARE vCount INT;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        GET DIAGNOSTICS CONDITION 1 vMsg = MESSAGE_TEXT;
        ROLLBACK;
        SELECT vDone AS SuccessfullStatus, vMsg AS msg;
    END;
    IF vDrawId IS NULL THEN
        SET vMsg = 'Contest not found.';
    ELSEIF COALESCE(vNumber, '') NOT REGEXP '^[0-9]{2}$' THEN
        SET vMsg = 'Number should be two digit.';
    ELSEIF (SELECT status FROM lt_drawmaster WHERE PK_DrawId = vDrawId) <> 1 THEN
        SET vMsg = 'The result of this contest is already declared.';
    ELSEIF query1 NOT LIKE 'update lt_drawmaster %' OR query2 NOT LIKE 'insert into lt_drawmaster %'
           OR query3 NOT LIKE 'insert into lt_deale%' OR query4 NOT LIKE 'insert into lt_pl_details%' THEN
        SET vMsg = 'Unexpected declare queries.';
    ELSE
        DROP TEMPORARY TABLE IF EXISTS tmpCreditPoints;
        CREATE TEMPORARY TABLE tmpCreditPoints (FK_DealerId INT, CreditPoints DECIMAL(18,2));
        START TRANSACTION;
        SET vQuery = query1;
        PREPARE stmt FROM vQuery;
        EXECUTE stmt;
        IF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = vDrawId AND status = 0 AND number = vNumber) THEN
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The contest could not be closed.';
        END IF;
        IF DrawIdOfKey(vNextKey) IS NULL THEN
            SET vQuery = query2;
            PREPARE stmt FROM vQuery;
            EXECUTE stmt;
        END IF;
        IF LOCATE('select', query3) > 0 THEN
            SET vQuery = query3;
            PREPARE stmt FROM vQuery;
            EXECUTE stmt;
        END IF;
        IF LOCATE('select', query4) > 0 THEN
            SET vQuery = query4;
            PREPARE stmt FROM vQuery;
            EXECUTE stmt;
        END IF;
        DEALLOCATE PREPARE stmt;

        SET vCount = ExtractValue(vXml, 'count(/rootNode/BMS_DealerAutoAccountCreditTrack_Mst)');
        INSERT INTO BMS_DealerAutoAccountCreditTrack_Mst (FK_DealerId, DrawDate, FK_DrawId, CreditAmount)
        SELECT ListItem(ExtractValue(vXml, '/rootNode/BMS_DealerAutoAccountCreditTrack_Mst/FK_DealerId'), seq),
               ListItem(ExtractValue(vXml, '/rootNode/BMS_DealerAutoAccountCreditTrack_Mst/DrawDate'), seq), vDrawId,
               ListItem(ExtractValue(vXml, '/rootNode/BMS_DealerAutoAccountCreditTrack_Mst/CreditAmount'), seq)
        FROM seq_1_to_10000 WHERE seq <= vCount;

        SET vCount = ExtractValue(vXml, 'count(/rootNode/CreditPointDetails)');
        INSERT INTO tmpCreditPoints
        SELECT ListItem(ExtractValue(vXml, '/rootNode/CreditPointDetails/FK_DealerId'), seq),
               ListItem(ExtractValue(vXml, '/rootNode/CreditPointDetails/CreditPoints'), seq)
        FROM seq_1_to_10000 WHERE seq <= vCount;
        INSERT INTO BMS_DealerCreditPointDetails (FK_DrawId, FK_DealerId, CreditPoints, TotalBet, AppliedPoints)
        SELECT vDrawId, t.FK_DealerId, t.CreditPoints, COALESCE(b.TotalBet, 0), t.CreditPoints - COALESCE(b.TotalBet, 0)
        FROM (SELECT FK_DealerId, SUM(CreditPoints) AS CreditPoints FROM tmpCreditPoints GROUP BY FK_DealerId) t
        LEFT JOIN (SELECT m.FK_DealerId, SUM(s.TotalBet) AS TotalBet FROM BMS_BetMaster m
                   JOIN BMS_SheetDetails s ON s.FK_BetId = m.PK_BetId WHERE m.FK_DrawId = vDrawId GROUP BY m.FK_DealerId) b
          ON b.FK_DealerId = t.FK_DealerId;
        UPDATE BMS_DealerMaster d JOIN BMS_DealerCreditPointDetails c ON c.FK_DealerId = d.PK_DealerId AND c.FK_DrawId = vDrawId
        SET d.CreditPoints = d.CreditPoints + c.AppliedPoints;
        COMMIT;
        SET vDone = TRUE, vMsg = 'Contest result declared successfully.';
    END IF;
    SELECT vDone AS SuccessfullStatus, vMsg AS msg;
END$$

DELIMITER ;

-- Cutting and reports.

-- Cutting: some dealers' points in a contest given away ("dena") to a cut dealer, a dealer marked
-- IsDenaWork with a multiplier for the contest. One row a cut, with the cut dealer's rates that the
-- cutting screen used; its 100 numbers as the screen sent them; and the dealers whose entries it
-- took: a dealer's entries in a contest are cut once, after which the cutting screen no longer
-- offers him.
CREATE TABLE BMS_CutEntryMaster (
    PK_CutEntryId INT AUTO_INCREMENT PRIMARY KEY,
    FK_DrawId INT NOT NULL,
    FK_CutDealerId INT NOT NULL,
    CutDealerName VARCHAR(100) NOT NULL,
    commission INT NOT NULL,
    multiple INT NOT NULL,
    basis INT NOT NULL,
    TotalPoints DOUBLE NOT NULL,
    EntryDateTime DATETIME NOT NULL,
    KEY (FK_DrawId, FK_CutDealerId)
);

-- value: the points cut on the number; pl_value: the cut dealer's result if it wins (total less
-- value x multiple and commission, less basis); k_single: "value(value x multiple)".
CREATE TABLE BMS_CutEntryDetails (
    FK_CutEntryId INT NOT NULL,
    Number TINYINT UNSIGNED NOT NULL,
    PointValue DOUBLE NOT NULL,
    pl_value DOUBLE NOT NULL,
    total DOUBLE NOT NULL,
    k_single VARCHAR(60) NOT NULL,
    PRIMARY KEY (FK_CutEntryId, Number)
);

CREATE TABLE BMS_CutEntryDealer (
    FK_DrawId INT NOT NULL,
    FK_DealerId INT NOT NULL,
    FK_CutEntryId INT NOT NULL,
    PRIMARY KEY (FK_DrawId, FK_DealerId)
);

-- A client's sheet that his dealer has submitted as (part of) a dealer sheet: the client is no
-- longer offered for submitting in that contest.
CREATE TABLE BMSD_ClientEntrySubmission (
    FK_ClientSheetId INT PRIMARY KEY,
    FK_DrawId INT NOT NULL,
    FK_ClientId INT NOT NULL,
    FK_DealerSheetId INT NOT NULL,
    SubmittedOn DATETIME NOT NULL
);

DELIMITER $$

-- The open contests, for the cutting, submitting and report screens.
CREATE PROCEDURE GetCurrentContestAsync()
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DrawDate, COALESCE(number, 'ND') AS DeclaredResult,
           COALESCE(number, '--') AS Number
    FROM lt_drawmaster WHERE status = 1 AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

-- The contests of a date (dd-MM-yyyy or dd/MM/yyyy), open or declared.
CREATE PROCEDURE GetContestListByDate(IN pDrawDate VARCHAR(10))
BEGIN
    SELECT PK_DrawId, DrawName, drawdate AS DrawDate, COALESCE(number, 'ND') AS DeclaredResult,
           COALESCE(number, '--') AS Number
    FROM lt_drawmaster WHERE drawdate = REPLACE(pDrawDate, '-', '/') AND NOT IsDeleted ORDER BY PK_DrawId;
END$$

-- Cut dealers for a contest (by name): the active dealers marked IsDenaWork with an active
-- multiplier for it; their commission, multiple and basis go into the cut formula.
CREATE PROCEDURE GetCutDealerListByDraw(IN pDrawName VARCHAR(68))
BEGIN
    SELECT d.PK_DealerId AS PK_CutDealerId, d.DealerName AS CutDealerName, d.commission, m.multiple, m.basis
    FROM BMS_DealerMaster d
    JOIN BMS_DealerMultiplier m ON m.FK_DealerId = d.PK_DealerId AND m.DrawName = pDrawName AND m.status
    WHERE d.IsDenaWork AND d.status
    ORDER BY d.DealerName;
END$$

-- Dealers with sheets in the contest whose entries are not cut yet.
CREATE PROCEDURE GetRemainingDealerListForCutting(IN pPK_DrawId INT)
BEGIN
    SELECT d.PK_DealerId, d.DealerName
    FROM BMS_DealerMaster d
    WHERE EXISTS (SELECT 1 FROM BMS_BetMaster b JOIN BMS_SheetDetails s ON s.FK_BetId = b.PK_BetId
                  WHERE b.FK_DrawId = pPK_DrawId AND b.FK_DealerId = d.PK_DealerId)
      AND NOT EXISTS (SELECT 1 FROM BMS_CutEntryDealer c WHERE c.FK_DrawId = pPK_DrawId AND c.FK_DealerId = d.PK_DealerId)
    ORDER BY d.DealerName;
END$$

-- Dealers with sheets in the contest.
CREATE PROCEDURE GetDealerListForConsolidatedReport(IN pPK_DrawId INT)
BEGIN
    SELECT d.PK_DealerId, d.DealerName
    FROM BMS_DealerMaster d
    WHERE EXISTS (SELECT 1 FROM BMS_BetMaster b JOIN BMS_SheetDetails s ON s.FK_BetId = b.PK_BetId
                  WHERE b.FK_DrawId = pPK_DrawId AND b.FK_DealerId = d.PK_DealerId)
    ORDER BY d.DealerName;
END$$

-- The points on each number 00-99 of the dealers' (",3,7") sheets in the contest: what singles,
-- haruf (a tenth of an andar/bahar bet on each of its ten numbers), jodi and crossing entries put
-- on it, from the sheets' calculation, rounded to whole points. No sheets: three empty tables.
-- T0 number (int), cal_value (int): all 100 numbers.
-- T1 "MAX 20 POINTS": number ("07"), cal_value, bet_sum (int: the single bets on the number
--    itself), the 20 with most points (above 0); T2 "MIN 20 POINTS": the 20 with the fewest.
CREATE PROCEDURE GetBetDetailsForCuttingSubmitAnd(IN pPK_DrawId INT, IN pDealerIds VARCHAR(4000))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpCutPoints;
    CREATE TEMPORARY TABLE tmpCutPoints (number INT NOT NULL PRIMARY KEY, cal_value INT NOT NULL, bet_sum INT NOT NULL);
    INSERT INTO tmpCutPoints
    SELECT c.Number,
           ROUND(CAST(SUM(c.SingleBetValue + c.HarufAndarBetValue + c.HarufBaharBetValue + c.CrossingBetValue
                          + c.JodiBetValue + c.JodiCutBetValue) AS DECIMAL(18,4))),
           ROUND(CAST(SUM(c.SingleBetValue) AS DECIMAL(18,4)))
    FROM BMS_CalculationDetails c
    JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = c.FK_SheetDetailsId
    JOIN BMS_BetMaster b ON b.PK_BetId = s.FK_BetId
    WHERE b.FK_DrawId = pPK_DrawId AND FIND_IN_SET(b.FK_DealerId, pDealerIds)
    GROUP BY c.Number;
    SELECT number, cal_value FROM tmpCutPoints ORDER BY number;
    SELECT LPAD(number, 2, '0') AS number, cal_value, bet_sum FROM tmpCutPoints
    WHERE cal_value > 0 ORDER BY cal_value DESC, number LIMIT 20;
    SELECT LPAD(number, 2, '0') AS number, cal_value, bet_sum FROM tmpCutPoints
    ORDER BY cal_value, number LIMIT 20;
    DROP TEMPORARY TABLE tmpCutPoints;
END$$

-- Stores a cut from the cutting screen's XML (RootNode: 100 cutPointsDetails with Number, value,
-- pl_value, total, k_single, then cutDealerDetails) and marks the dealers (",3,7") that have
-- sheets in the contest as cut. Answers "message|1" on success, "message|0" when refused.
CREATE PROCEDURE CutEntryDetailsInsertAnd(IN pPK_DrawId INT, IN pDealerIds VARCHAR(4000), IN pXml LONGTEXT)
BEGIN
    DECLARE vCount INT DEFAULT ExtractValue(pXml, 'count(/RootNode/cutPointsDetails)');
    DECLARE vNumbers, vValues, vPl, vTotals, vK LONGTEXT;
    DECLARE vText VARCHAR(100);
    DECLARE vCutDealerId, vCommission, vMultiple, vBasis, vEntryId INT DEFAULT 0;
    DECLARE vCutDealerName VARCHAR(100);
    DECLARE vDealers INT DEFAULT 0;
    DECLARE vTotalPoints DOUBLE DEFAULT 0;
    DECLARE vAlreadyCut VARCHAR(1000);
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        SELECT 'The cut entries could not be saved.|0' AS Result;
    END;
    SET vNumbers = ExtractValue(pXml, '/RootNode/cutPointsDetails/Number'),
        vValues = ExtractValue(pXml, '/RootNode/cutPointsDetails/value'),
        vPl = ExtractValue(pXml, '/RootNode/cutPointsDetails/pl_value'),
        vTotals = ExtractValue(pXml, '/RootNode/cutPointsDetails/total'),
        vK = ExtractValue(pXml, '/RootNode/cutPointsDetails/k_single');
    SELECT COALESCE(SUM(ListItem(vValues, seq)), 0) INTO vTotalPoints FROM seq_1_to_1000 WHERE seq <= vCount;
    SET vText = TRIM(ExtractValue(pXml, '/RootNode/cutDealerDetails/PK_CutDealerId'));
    SET vCutDealerId = IF(vText REGEXP '^[0-9]{1,9}$', vText, 0);
    SET vText = TRIM(ExtractValue(pXml, '/RootNode/cutDealerDetails/commission'));
    SET vCommission = IF(vText REGEXP '^-?[0-9]{1,9}$', vText, 0);
    SET vText = TRIM(ExtractValue(pXml, '/RootNode/cutDealerDetails/multiple'));
    SET vMultiple = IF(vText REGEXP '^-?[0-9]{1,9}$', vText, 0);
    SET vText = TRIM(ExtractValue(pXml, '/RootNode/cutDealerDetails/basis'));
    SET vBasis = IF(vText REGEXP '^-?[0-9]{1,9}$', vText, 0);
    SELECT DealerName INTO vCutDealerName FROM BMS_DealerMaster WHERE PK_DealerId = vCutDealerId AND IsDenaWork;
    SELECT COUNT(*) INTO vDealers FROM BMS_BetMaster b
    WHERE b.FK_DrawId = pPK_DrawId AND FIND_IN_SET(b.FK_DealerId, pDealerIds)
      AND EXISTS (SELECT 1 FROM BMS_SheetDetails s WHERE s.FK_BetId = b.PK_BetId);
    SELECT GROUP_CONCAT(d.DealerName ORDER BY d.DealerName SEPARATOR ', ') INTO vAlreadyCut
    FROM BMS_CutEntryDealer c JOIN BMS_DealerMaster d ON d.PK_DealerId = c.FK_DealerId
    WHERE c.FK_DrawId = pPK_DrawId AND FIND_IN_SET(c.FK_DealerId, pDealerIds);

    IF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pPK_DrawId) THEN
        SELECT 'Contest not found.|0' AS Result;
    ELSEIF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pPK_DrawId AND status = 1) THEN
        SELECT 'RESULT IS OUT FOR THIS CONTEST.|0' AS Result;
    ELSEIF vDealers = 0 OR vCount <> 100 THEN
        SELECT 'Please search entries first.|0' AS Result;
    ELSEIF vCutDealerName IS NULL THEN
        SELECT 'Please select cut dealer.|0' AS Result;
    ELSEIF vTotalPoints <= 0 THEN
        SELECT 'No points to cut.|0' AS Result;
    ELSEIF vAlreadyCut IS NOT NULL THEN
        SELECT CONCAT('Entries of ', vAlreadyCut, ' are already cut.|0') AS Result;
    ELSE
        START TRANSACTION;
        INSERT INTO BMS_CutEntryMaster (FK_DrawId, FK_CutDealerId, CutDealerName, commission, multiple, basis,
            TotalPoints, EntryDateTime)
        VALUES (pPK_DrawId, vCutDealerId, vCutDealerName, vCommission, vMultiple, vBasis, vTotalPoints, NOW());
        SET vEntryId = LAST_INSERT_ID();
        INSERT INTO BMS_CutEntryDetails (FK_CutEntryId, Number, PointValue, pl_value, total, k_single)
        SELECT vEntryId, ListItem(vNumbers, seq), ListItem(vValues, seq), ListItem(vPl, seq), ListItem(vTotals, seq),
               ListItem(vK, seq)
        FROM seq_1_to_1000 WHERE seq <= vCount;
        INSERT INTO BMS_CutEntryDealer (FK_DrawId, FK_DealerId, FK_CutEntryId)
        SELECT pPK_DrawId, b.FK_DealerId, vEntryId FROM BMS_BetMaster b
        WHERE b.FK_DrawId = pPK_DrawId AND FIND_IN_SET(b.FK_DealerId, pDealerIds)
          AND EXISTS (SELECT 1 FROM BMS_SheetDetails s WHERE s.FK_BetId = b.PK_BetId);
        COMMIT;
        SELECT CONCAT('Entries cut to ', vCutDealerName, ' successfully.|1') AS Result;
    END IF;
END$$

-- The cut points of a contest, of all its cuts (cut dealer 0) or of one cut dealer's.
-- T0 number (int), PointValue (int): the 100 numbers, none when nothing was cut.
-- T1 PK_CutDealerId (int), CutDealerName: the cut dealers with cuts in the contest.
CREATE PROCEDURE GetCutPointsDeatilsDrawOrCutDealerWise(IN pPK_DrawId INT, IN pPK_CutDealerId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpCutReport;
    CREATE TEMPORARY TABLE tmpCutReport (number INT NOT NULL PRIMARY KEY, PointValue INT NOT NULL);
    INSERT INTO tmpCutReport
    SELECT d.Number, ROUND(CAST(SUM(d.PointValue) AS DECIMAL(18,4)))
    FROM BMS_CutEntryDetails d JOIN BMS_CutEntryMaster m ON m.PK_CutEntryId = d.FK_CutEntryId
    WHERE m.FK_DrawId = pPK_DrawId AND (pPK_CutDealerId = 0 OR m.FK_CutDealerId = pPK_CutDealerId)
    GROUP BY d.Number;
    SELECT number, PointValue FROM tmpCutReport ORDER BY number;
    SELECT m.FK_CutDealerId AS PK_CutDealerId, MAX(m.CutDealerName) AS CutDealerName
    FROM BMS_CutEntryMaster m WHERE m.FK_DrawId = pPK_DrawId
    GROUP BY m.FK_CutDealerId ORDER BY CutDealerName;
    DROP TEMPORARY TABLE tmpCutReport;
END$$

-- The dealer sheets' bets in a contest (key "DrawName_dd/MM/yyyy"): of one dealer (FK_DealerId),
-- of a job user's dealers (FK_JobUserId) or of all (both 0); of one sheet or all (SheetNumber 0).
-- T0 TypeID (tinyint), Number (int), NumberC (int, crossing only), Bet (double): summed by entry.
-- T1 SheetNoAndtime: "--SHEET--", then "<sheet> | hh:mm:ss AM" for each of the dealer's sheets.
CREATE PROCEDURE GetBetDetailsJantriReportAnd(IN pFK_DealerId INT, IN pSheetNumber TINYINT UNSIGNED,
    IN pDrawKey VARCHAR(80), IN pFK_JobUserId INT)
BEGIN
    SELECT d.TypeID, d.Number, d.NumberC, SUM(d.Bet) AS Bet
    FROM BMS_BetDetails d
    JOIN BMS_SheetDetails s ON s.PK_SheetDetailsId = d.FK_SheetDetailsId
    JOIN BMS_BetMaster b ON b.PK_BetId = s.FK_BetId
    JOIN lt_drawmaster w ON w.PK_DrawId = b.FK_DrawId
    WHERE w.name = pDrawKey AND (pFK_DealerId = 0 OR b.FK_DealerId = pFK_DealerId)
      AND (pFK_JobUserId = 0 OR b.FK_DealerId IN (SELECT FK_DealerId FROM BMS_DealerUserMapping WHERE FK_UserId = pFK_JobUserId))
      AND (pSheetNumber = 0 OR s.SheetNumber = pSheetNumber)
    GROUP BY d.TypeID, d.Number, d.NumberC
    ORDER BY d.TypeID, d.Number, d.NumberC;
    SELECT SheetNoAndtime FROM (
        SELECT 0 AS SheetNumber, '--SHEET--' AS SheetNoAndtime
        UNION ALL
        SELECT s.SheetNumber, CONCAT(s.SheetNumber, ' | ', DATE_FORMAT(s.SheetDateTime, '%h:%i:%s %p'))
        FROM BMS_SheetDetails s
        JOIN BMS_BetMaster b ON b.PK_BetId = s.FK_BetId
        JOIN lt_drawmaster w ON w.PK_DrawId = b.FK_DrawId
        WHERE w.name = pDrawKey AND pFK_DealerId <> 0 AND b.FK_DealerId = pFK_DealerId
    ) t ORDER BY SheetNumber;
END$$

-- The dealer's clients with entries in the contest that he has not submitted yet
-- (PK_DealerId = client id, DealerName = client name).
CREATE PROCEDURE BMSD_GetRemainingClientListForSubmittingEntries(IN pPK_DrawId INT, IN pFK_DealerId INT)
BEGIN
    SELECT c.PK_ClientId AS PK_DealerId, c.ClientName AS DealerName
    FROM BMSD_ClientMaster c
    JOIN BMS_SheetDetails s ON s.FK_ClientId = c.PK_ClientId AND s.FK_DrawId = pPK_DrawId AND s.FK_BetId IS NULL
    WHERE c.FK_DealerId = pFK_DealerId
      AND EXISTS (SELECT 1 FROM BMS_BetDetails d WHERE d.FK_SheetDetailsId = s.PK_SheetDetailsId)
      AND NOT EXISTS (SELECT 1 FROM BMSD_ClientEntrySubmission x WHERE x.FK_ClientSheetId = s.PK_SheetDetailsId)
    ORDER BY c.ClientName;
END$$

-- The summed unsubmitted entries of the dealer's clients (",1,2") in the contest, as the submit
-- screen's boxes take them (whole points, numbers without a bet left out):
-- T0 Number 0-99 (int), Bet (int): singles plus what jodi and crossing entries put on the number;
-- T1 Number 0-9, Bet: haruf andar; T2 Number 0-9, Bet: haruf bahar.
CREATE PROCEDURE BMSD_GetBetDetailsForSubmittingEntriesAnd(IN pPK_DrawId INT, IN pFK_DealerId INT, IN pClientIds VARCHAR(4000))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpClientSheets;
    DROP TEMPORARY TABLE IF EXISTS tmpClientBets;
    CREATE TEMPORARY TABLE tmpClientSheets (PK_SheetDetailsId INT NOT NULL PRIMARY KEY);
    CREATE TEMPORARY TABLE tmpClientBets (TableNo TINYINT NOT NULL, Number INT NOT NULL, Bet INT NOT NULL);
    INSERT INTO tmpClientSheets
    SELECT s.PK_SheetDetailsId FROM BMS_SheetDetails s JOIN BMSD_ClientMaster c ON c.PK_ClientId = s.FK_ClientId
    WHERE s.FK_DrawId = pPK_DrawId AND s.FK_BetId IS NULL AND c.FK_DealerId = pFK_DealerId
      AND FIND_IN_SET(c.PK_ClientId, pClientIds)
      AND NOT EXISTS (SELECT 1 FROM BMSD_ClientEntrySubmission x WHERE x.FK_ClientSheetId = s.PK_SheetDetailsId);
    INSERT INTO tmpClientBets
    SELECT 0, c.Number, ROUND(CAST(SUM(c.SingleBetValue + c.JodiBetValue + c.JodiCutBetValue + c.CrossingBetValue) AS DECIMAL(18,4)))
    FROM BMS_CalculationDetails c JOIN tmpClientSheets t ON t.PK_SheetDetailsId = c.FK_SheetDetailsId
    GROUP BY c.Number;
    INSERT INTO tmpClientBets
    SELECT d.TypeID - 1, d.Number, ROUND(CAST(SUM(d.Bet) AS DECIMAL(18,4)))
    FROM BMS_BetDetails d JOIN tmpClientSheets t ON t.PK_SheetDetailsId = d.FK_SheetDetailsId
    WHERE d.TypeID IN (2, 3)
    GROUP BY d.TypeID, d.Number;
    SELECT Number, Bet FROM tmpClientBets WHERE TableNo = 0 AND Bet <> 0 ORDER BY Number;
    SELECT Number, Bet FROM tmpClientBets WHERE TableNo = 1 AND Bet <> 0 ORDER BY Number;
    SELECT Number, Bet FROM tmpClientBets WHERE TableNo = 2 AND Bet <> 0 ORDER BY Number;
    DROP TEMPORARY TABLE tmpClientSheets;
    DROP TEMPORARY TABLE tmpClientBets;
END$$

-- Submits the clients' (",1,2") entries, as the submit screen shows them (XML as for a dealer's
-- sheet), as a new sheet of the dealer, and marks the clients' sheets submitted. The sheet's total
-- is the sum of its bets; a dealer without unlimited wallet must have the credit for it.
-- Answers "message|1" on success, "message|0" when refused.
CREATE PROCEDURE BMSD_BetDetailsAndCalculationForSubmittingEntriesInsertUpdateAnd(IN pFK_DrawId INT, IN pFK_DealerId INT,
    IN pXml LONGTEXT, IN pBasis TINYINT UNSIGNED, IN pUserName VARCHAR(100), IN pCommission TINYINT UNSIGNED,
    IN pClientIds VARCHAR(4000))
BEGIN
    DECLARE vBetId, vSheetId INT;
    DECLARE vSheetNumber TINYINT UNSIGNED;
    DECLARE vClientSheets, vSubmitted INT DEFAULT 0;
    DECLARE vBets INT DEFAULT ExtractValue(pXml, 'count(/RootNode/BetDetailsList)');
    DECLARE vBetsList LONGTEXT DEFAULT ExtractValue(pXml, '/RootNode/BetDetailsList/Bet');
    DECLARE vTotalBet DOUBLE DEFAULT 0;
    DECLARE EXIT HANDLER FOR SQLEXCEPTION
    BEGIN
        ROLLBACK;
        SELECT 'The entries could not be submitted.|0' AS Result;
    END;
    SELECT COALESCE(SUM(ListItem(vBetsList, seq)), 0) INTO vTotalBet FROM seq_1_to_10000 WHERE seq <= vBets;
    SELECT COUNT(*), COALESCE(SUM(x.FK_ClientSheetId IS NOT NULL), 0) INTO vClientSheets, vSubmitted
    FROM BMS_SheetDetails s JOIN BMSD_ClientMaster c ON c.PK_ClientId = s.FK_ClientId
    LEFT JOIN BMSD_ClientEntrySubmission x ON x.FK_ClientSheetId = s.PK_SheetDetailsId
    WHERE s.FK_DrawId = pFK_DrawId AND s.FK_BetId IS NULL AND c.FK_DealerId = pFK_DealerId
      AND FIND_IN_SET(c.PK_ClientId, pClientIds);
    SELECT PK_BetId INTO vBetId FROM BMS_BetMaster WHERE FK_DrawId = pFK_DrawId AND FK_DealerId = pFK_DealerId;

    IF NOT EXISTS (SELECT 1 FROM lt_drawmaster WHERE PK_DrawId = pFK_DrawId AND status = 1) THEN
        SELECT 'RESULT IS OUT FOR THIS CONTEST.|0' AS Result;
    ELSEIF vClientSheets = 0 THEN
        SELECT 'Please search entries first.|0' AS Result;
    ELSEIF vSubmitted > 0 THEN
        SELECT 'Entries of the selected client(s) are already submitted.|0' AS Result;
    ELSEIF vTotalBet <= 0 THEN
        SELECT 'Please do entry to submit.|0' AS Result;
    ELSEIF NOT (SELECT WalletUnlimitedStatus FROM BMS_DealerMaster WHERE PK_DealerId = pFK_DealerId)
           AND vTotalBet > DealerBalanceCredit(pFK_DealerId, 0) THEN
        SELECT 'You are exeeding your credit limit. Please check your credit|0' AS Result;
    ELSE
        START TRANSACTION;
        IF vBetId IS NULL THEN
            INSERT INTO BMS_BetMaster (FK_DrawId, FK_DealerId) VALUES (pFK_DrawId, pFK_DealerId);
            SET vBetId = LAST_INSERT_ID();
        END IF;
        SELECT COALESCE(MAX(SheetNumber), 0) + 1 INTO vSheetNumber FROM BMS_SheetDetails WHERE FK_BetId = vBetId;
        INSERT INTO BMS_SheetDetails (FK_BetId, SheetNumber, SheetDateTime, Basis, Commission, TotalBet, EntryBy)
        VALUES (vBetId, vSheetNumber, NOW(), pBasis, pCommission, vTotalBet, pUserName);
        SET vSheetId = LAST_INSERT_ID();
        CALL SaveSheetXml(vSheetId, pXml);
        INSERT INTO BMSD_ClientEntrySubmission (FK_ClientSheetId, FK_DrawId, FK_ClientId, FK_DealerSheetId, SubmittedOn)
        SELECT s.PK_SheetDetailsId, pFK_DrawId, s.FK_ClientId, vSheetId, NOW()
        FROM BMS_SheetDetails s JOIN BMSD_ClientMaster c ON c.PK_ClientId = s.FK_ClientId
        WHERE s.FK_DrawId = pFK_DrawId AND s.FK_BetId IS NULL AND c.FK_DealerId = pFK_DealerId
          AND FIND_IN_SET(c.PK_ClientId, pClientIds);
        COMMIT;
        SELECT CONCAT('Entries submitted as sheet ', vSheetNumber, ' successfully.|1') AS Result;
    END IF;
END$$

DELIMITER ;

-- Ledgers: a dealer's ledger of a date, the dealers to pick for it, a dealer's last transactions
-- (from lt_pl_details, lt_dealer_balance and BMS_DealerAutoAccountCreditTrack_Mst as the declare writes them).

DELIMITER $$

-- How much each balance row changed its dealer's balance: the row's balance_amt less the one before
-- it (by sno) of the same dealer; a dealer's first row changes it from 0. A P/L row changes it by
-- the draw's P/L, an auto-credit row by minus the credit. Summing the changes of the rows dated before
-- a day gives the balance before that day even when contests of different days were declared out of
-- order (a later sno's balance_amt then holds days after its own).
-- Fills tmpBalanceMoves (sno, dealer_sno, date_time, Amount, balance_amt) for one dealer, or for all
-- when pDealerId is NULL.
CREATE PROCEDURE FillBalanceMoves(IN pDealerId INT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS tmpBalanceMoves;
    CREATE TEMPORARY TABLE tmpBalanceMoves (sno INT PRIMARY KEY, dealer_sno INT, date_time DATETIME,
        Amount DECIMAL(18,2), balance_amt DECIMAL(18,2), KEY (dealer_sno));
    INSERT INTO tmpBalanceMoves
    SELECT sno, dealer_sno, date_time,
           balance_amt - COALESCE(LAG(balance_amt) OVER (PARTITION BY dealer_sno ORDER BY sno), 0), balance_amt
    FROM lt_dealer_balance WHERE pDealerId IS NULL OR dealer_sno = pDealerId;
END$$

-- A dealer's ledger of a date (dd/MM/yyyy; dd-MM-yyyy is taken too), by his name: the P/L rows
-- that the declares of that date's contests wrote for him.
-- T0 one row per contest, in the order the results came out: [0] DrawKey ("DrawName_dd/MM/yyyy"),
--    [1] TotalBet int, [2] K and [3] H as "bet(pays)", [4] ProfitLoss decimal (the house's, as
--    declared), [5] Basis tinyint (%), [6] RewardPoints int (what the declared number paid him: the
--    pays of K and H), [7] Commission decimal (total bet x his commission %), Result tinyint (the
--    declared number). No rows: nothing declared for him that date.
-- T1 always one row: balanceAmount (his balance at the end of the date) and PreviousBalance (before
--    it), decimal; 0 for a name that is no dealer.
CREATE PROCEDURE DealerLedgerOfDate(IN pDealerName VARCHAR(100), IN pDrawDate VARCHAR(10))
BEGIN
    DECLARE vDrawDate VARCHAR(10) DEFAULT REPLACE(TRIM(pDrawDate), '-', '/');
    DECLARE vDay DATE DEFAULT STR_TO_DATE(vDrawDate, '%d/%m/%Y');
    DECLARE vDealerId INT;
    DECLARE vPrevious, vFinal DECIMAL(18,2) DEFAULT 0;
    SELECT PK_DealerId INTO vDealerId FROM BMS_DealerMaster WHERE DealerName = pDealerName LIMIT 1;

    DROP TEMPORARY TABLE IF EXISTS tmpDealerLedger;
    CREATE TEMPORARY TABLE tmpDealerLedger (sno INT, DrawKey VARCHAR(80), TotalBet INT, K VARCHAR(60), H VARCHAR(60),
        ProfitLoss DECIMAL(18,2), Basis TINYINT UNSIGNED, RewardPoints INT, Commission DECIMAL(18,2), Result TINYINT UNSIGNED);
    INSERT INTO tmpDealerLedger
    SELECT p.sno, p.name, ROUND(p.total_amt), p.balance_amt, p.remarks, p.pl, ROUND(p.ClosingBalance),
           ROUND(CAST(SUBSTRING_INDEX(SUBSTRING_INDEX(p.balance_amt, '(', -1), ')', 1) AS DECIMAL(18,2))
                 + CAST(SUBSTRING_INDEX(SUBSTRING_INDEX(p.remarks, '(', -1), ')', 1) AS DECIMAL(18,2))),
           ROUND(p.total_amt * CAST(p.Commission AS DECIMAL(9,2)) / 100, 2),
           (SELECT CAST(w.number AS UNSIGNED) FROM lt_drawmaster w
            WHERE w.name = p.name AND w.status = 0 AND NOT w.IsDeleted ORDER BY w.PK_DrawId DESC LIMIT 1)
    FROM lt_pl_details p
    WHERE p.dealer_name = pDealerName AND RIGHT(p.name, 11) = CONCAT('_', vDrawDate);
    SELECT DrawKey, TotalBet, K, H, ProfitLoss, Basis, RewardPoints, Commission, Result
    FROM tmpDealerLedger ORDER BY sno;
    DROP TEMPORARY TABLE tmpDealerLedger;

    IF vDealerId IS NOT NULL AND vDay IS NOT NULL THEN
        CALL FillBalanceMoves(vDealerId);
        SELECT COALESCE(SUM(IF(date_time < vDay, Amount, 0)), 0), COALESCE(SUM(IF(date_time < vDay + INTERVAL 1 DAY, Amount, 0)), 0)
        INTO vPrevious, vFinal FROM tmpBalanceMoves;
        DROP TEMPORARY TABLE tmpBalanceMoves;
    END IF;
    SELECT vFinal AS balanceAmount, vPrevious AS PreviousBalance;
END$$

-- The logged-in dealer's ledger (userName is his dealer name): as DealerLedgerOfDate.
CREATE PROCEDURE BMS_GetDealerLedgerDateWiseAnd(IN pUserName VARCHAR(100), IN pDrawDate VARCHAR(10))
BEGIN
    CALL DealerLedgerOfDate(pUserName, pDrawDate);
END$$

-- The ledger of the dealer picked by name (admin and job user): as DealerLedgerOfDate.
CREATE PROCEDURE GetDealerLedgerDateWiseByAdminAnd(IN pDealerName VARCHAR(100), IN pDrawDate VARCHAR(10))
BEGIN
    CALL DealerLedgerOfDate(pDealerName, pDrawDate);
END$$

-- The dealers an admin can pick for the ledger of a date (dd/MM/yyyy): DealerName of every dealer,
-- and of the names under which the date's contests were declared that no dealer has now (a dealer
-- deleted or renamed since).
CREATE PROCEDURE GetAllDealersForLedgerAnd(IN pDrawDate VARCHAR(10))
BEGIN
    SELECT DealerName FROM BMS_DealerMaster
    UNION
    SELECT p.dealer_name FROM lt_pl_details p
    WHERE RIGHT(p.name, 11) = CONCAT('_', REPLACE(TRIM(pDrawDate), '-', '/'))
      AND NOT EXISTS (SELECT 1 FROM BMS_DealerMaster d WHERE d.DealerName = p.dealer_name)
    ORDER BY DealerName;
END$$

-- The dealers a job user can pick for the ledger: DealerName of those mapped to him.
CREATE PROCEDURE BMS_GetAllDealersForLedgerUserWiseAnd(IN pFK_Uid INT)
BEGIN
    SELECT d.DealerName FROM BMS_DealerMaster d
    JOIN BMS_DealerUserMapping m ON m.FK_DealerId = d.PK_DealerId AND m.FK_UserId = pFK_Uid
    ORDER BY d.DealerName;
END$$

-- The last 15 balance movements of the dealer pFK_Uid, newest first.
-- DATETIME: the row's date dd/MM/yyyy (with hh:mm AM when it has a time); LenDen: how much it changed
-- the balance (decimal; the draw's P/L, minus an auto credit); AccountBalance: the balance after it
-- (decimal); remark: for a declare's rows "<DrawName> dd/MM/yyyy RESULT <number>" or "AUTO CREDIT
-- <DrawName> dd/MM/yyyy", else the row's own remark.
CREATE PROCEDURE GetTop15TransectionsAnd(IN pFK_Uid INT)
BEGIN
    CALL FillBalanceMoves(pFK_Uid);
    SELECT IF(TIME(b.date_time) = '00:00:00', DATE_FORMAT(b.date_time, '%d/%m/%Y'),
              DATE_FORMAT(b.date_time, '%d/%m/%Y %h:%i %p')) AS `DATETIME`,
           t.Amount AS LenDen, t.balance_amt AS AccountBalance,
           CASE WHEN w.name IS NULL THEN b.remark
                WHEN b.total_amt <> b.balance_amt AND b.balance_wb = 0 AND EXISTS (
                     SELECT 1 FROM BMS_DealerAutoAccountCreditTrack_Mst c
                     WHERE c.FK_DealerId = b.dealer_sno AND c.FK_DrawId = b.FK_DrawId)
                    THEN CONCAT('AUTO CREDIT ', w.DrawName, ' ', w.drawdate)
                ELSE CONCAT(w.DrawName, ' ', w.drawdate, ' RESULT ', COALESCE(w.number, '--')) END AS remark
    FROM tmpBalanceMoves t
    JOIN lt_dealer_balance b ON b.sno = t.sno
    LEFT JOIN lt_drawmaster w ON w.PK_DrawId = b.FK_DrawId
    ORDER BY t.sno DESC LIMIT 15;
    DROP TEMPORARY TABLE tmpBalanceMoves;
END$$

DELIMITER ;
