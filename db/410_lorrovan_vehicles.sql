-- Vehicles (001 RENREVANService.Vehicles and .BudgetSubjects, 002's D1Vehicle* models): vehicles, drivers, allotments, mileage
-- registrations, disposals, usages and the vehicle reports. Each save is one Utility.Serializer document
-- (<root><D1Vehicle>..</D1Vehicle>...</root>) run through 007's ExecuteTransaction: a row with a known id
-- changes, any other is added. Filters come as strings; an empty one means all. VehicleStatus: 0 in
-- service, 2 disposed. A vehicle's Mileage (kept beside the model's columns) is what its allotments,
-- usages and mileage registrations last left.

CREATE TABLE D1Vehicle (
  VehicleID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), VehicleNo VARCHAR(50), VehicleType VARCHAR(50), VehicleTypeName VARCHAR(100), VehicleBrand VARCHAR(100),
  VehicleModel VARCHAR(100), IsImport TINYINT(1) NOT NULL DEFAULT 0, PassengerVolume TINYINT UNSIGNED NOT NULL DEFAULT 0,
  VIN VARCHAR(50), EngineeNo VARCHAR(50), DeliveryCapacity DECIMAL(18,2) NOT NULL DEFAULT 0, VehiclePower SMALLINT NOT NULL DEFAULT 0,
  Specification VARCHAR(100), Tonnage DECIMAL(18,2) NOT NULL DEFAULT 0, TotalMass INT NOT NULL DEFAULT 0,
  VehicleStatus TINYINT UNSIGNED NOT NULL DEFAULT 0, VehicleUsage VARCHAR(50), VehicleUsageName VARCHAR(100),
  EquippedWay TINYINT UNSIGNED NOT NULL DEFAULT 0, LeaseBegDate DATETIME, LeaseEndDate DATETIME,
  LeaseMoney DECIMAL(18,2) NOT NULL DEFAULT 0, BoughtDate DATETIME, BoughtMoney DECIMAL(18,2) NOT NULL DEFAULT 0,
  NextExamDate DATETIME, InsrcBegDate DATETIME, InsrcEndDate DATETIME, IsLoan TINYINT(1) NOT NULL DEFAULT 0, RegDate DATETIME,
  Registrar VARCHAR(50), RegOrgID VARCHAR(36), RegOrgName VARCHAR(200), OwnOrgID VARCHAR(36), OwnOrgName VARCHAR(200),
  UseOrgID VARCHAR(36), UseOrgName VARCHAR(200), IsOverProof TINYINT(1) NOT NULL DEFAULT 0, DrivingLicsPic VARCHAR(500),
  Remark VARCHAR(500), IsValid TINYINT(1) NOT NULL DEFAULT 1, ProjectName VARCHAR(200), LeaseCorp VARCHAR(200),
  Mileage INT NOT NULL DEFAULT 0, KEY (OrgID)
);

CREATE TABLE D1VehicleDriver (
  DriverID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), DriverName VARCHAR(50), EquippedWay TINYINT UNSIGNED, Sex VARCHAR(10), Hometown VARCHAR(100),
  IDNumber VARCHAR(30), WorkDate DATETIME, PartyTime DATETIME, LicenseType VARCHAR(20), LicenseNo VARCHAR(50),
  LicenseBegDate DATETIME, Address VARCHAR(200), Contract VARCHAR(200), IsEmploye TINYINT(1) NOT NULL DEFAULT 0,
  Wage DECIMAL(18,2) NOT NULL DEFAULT 0, Registrar VARCHAR(50), RegDate DATETIME, DriverStatus TINYINT UNSIGNED,
  Remark VARCHAR(500), IsValid TINYINT(1), KEY (OrgID)
);

CREATE TABLE D1VehicleAllot (
  VehicleAllotID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), Registrar VARCHAR(50), RegDate DATETIME, VehicleID VARCHAR(36), VehicleNo VARCHAR(50),
  AllotOutOrgID VARCHAR(36), AllotOutOrgName VARCHAR(200), AllotInOrgID VARCHAR(36), AllotInOrgName VARCHAR(200),
  AllotOutMan VARCHAR(50), AllotInMan VARCHAR(50), AllotDate DATETIME, VehicleMileage INT NOT NULL DEFAULT 0,
  VehicleCondition VARCHAR(200), AllotNo VARCHAR(100), AllotAddr VARCHAR(200), Remark VARCHAR(500), IsValid TINYINT(1),
  KEY (VehicleID)
);

CREATE TABLE D1VehicleMileage (
  VehicleMileageID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), Registrar VARCHAR(50), RegDate DATETIME, RegMonth VARCHAR(10), VehicleID VARCHAR(36),
  MileageBegin INT NOT NULL DEFAULT 0, MileageEnd INT NOT NULL DEFAULT 0, BrandModel VARCHAR(100), EquippedWay TINYINT UNSIGNED,
  VehicleNo VARCHAR(50), Remark VARCHAR(500), KEY (VehicleID)
);

CREATE TABLE D1VehicleDispose (
  VehicleDisposeID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), Registrar VARCHAR(50), RegDate DATETIME, VehicleID VARCHAR(36), DisposeTime DATETIME, DisposeType VARCHAR(50),
  DisposeIncome DECIMAL(18,2), Transactor VARCHAR(50), Remark VARCHAR(500), VehicleNo VARCHAR(50), VehicleModel VARCHAR(100),
  UseOrgName VARCHAR(200), OwnOrgName VARCHAR(200), KEY (VehicleID)
);

CREATE TABLE D1VehicleUsage (
  VehicleUsageID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), Registrar VARCHAR(50), RegDate DATETIME, VehicleID VARCHAR(36), UseType VARCHAR(50), UseOrgID VARCHAR(36),
  UseOrgName VARCHAR(200), Passenger VARCHAR(200), DriverID VARCHAR(36), DriverName VARCHAR(50), UseTime DATETIME,
  OutSetAddr VARCHAR(200), DestinationAddr VARCHAR(200), ExpectedMileages INT NOT NULL DEFAULT 0,
  ExpectedDays DECIMAL(9,1) NOT NULL DEFAULT 0, PassengerNo INT NOT NULL DEFAULT 0, `Usage` VARCHAR(50), UsageName VARCHAR(100),
  Contract VARCHAR(200), VehicleRequire VARCHAR(200), Remark VARCHAR(500), KEY (VehicleID)
);

DELIMITER $$

-- Whether organisation p_OrgID is p_RootID or under it (CYOrg's POrgID).
CREATE FUNCTION D1OrgUnder(p_OrgID VARCHAR(36), p_RootID VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN p_OrgID = p_RootID OR EXISTS (
    WITH RECURSIVE up (OrgID) AS (
      SELECT o.POrgID FROM CYOrg o WHERE o.OrgID = p_OrgID
      UNION SELECT o.POrgID FROM CYOrg o JOIN up ON o.OrgID = up.OrgID WHERE o.POrgID IS NOT NULL)
    SELECT 1 FROM up WHERE up.OrgID = p_RootID)$$

-- A string filter of a date: NULL when empty.
CREATE FUNCTION D1FilterDate(v VARCHAR(30)) RETURNS DATETIME DETERMINISTIC
  RETURN CAST(NULLIF(TRIM(v), '') AS DATETIME)$$

-- Vehicles

-- The vehicles to choose from: those of OrgID (and under it when IsContainChild is 1/true), disposed ones
-- only when IsDispose is 1/true, undisposed only when it is 0/false, of VehicleType.
CREATE PROCEDURE PD1VehicleDictGet(IN OrgID VARCHAR(36), IN IsContainChild VARCHAR(10), IN IsDispose VARCHAR(10), IN VehicleType VARCHAR(50))
  SELECT v.VehicleID, v.VehicleNo, v.VehicleType, v.VehicleTypeName, v.VehicleBrand, v.VehicleModel, v.PassengerVolume, v.EquippedWay,
    v.VehicleStatus, v.OrgID, v.OwnOrgName, v.UseOrgID, v.UseOrgName, v.Mileage, CONCAT(v.VehicleNo, ' ', IFNULL(v.VehicleModel, '')) AS VehicleName
  FROM D1Vehicle v
  WHERE v.IsValid AND (IFNULL(OrgID, '') = '' OR v.OrgID = OrgID OR (IFNULL(IsContainChild, '') IN ('1', 'true') AND D1OrgUnder(v.OrgID, OrgID)))
    AND (IFNULL(IsDispose, '') = '' OR (v.VehicleStatus = 2) = (IsDispose IN ('1', 'true')))
    AND (IFNULL(VehicleType, '') = '' OR v.VehicleType = VehicleType)
  ORDER BY v.VehicleNo$$

-- EquippedWay, OrgID, bought between StartDate and EndDate, RegOrgName and VehicleNo containing the text.
CREATE PROCEDURE PD1VehicleGet(IN EquippedWay VARCHAR(10), IN OrgID VARCHAR(36), IN StartDate VARCHAR(30), IN EndDate VARCHAR(30),
  IN RegOrgName VARCHAR(200), IN VehicleNo VARCHAR(50))
  SELECT v.* FROM D1Vehicle v
  WHERE (IFNULL(EquippedWay, '') = '' OR v.EquippedWay = EquippedWay) AND (IFNULL(OrgID, '') = '' OR v.OrgID = OrgID)
    AND (D1FilterDate(StartDate) IS NULL OR v.BoughtDate >= D1FilterDate(StartDate))
    AND (D1FilterDate(EndDate) IS NULL OR v.BoughtDate <= D1FilterDate(EndDate))
    AND (IFNULL(RegOrgName, '') = '' OR v.RegOrgName LIKE CONCAT('%', RegOrgName, '%'))
    AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
  ORDER BY v.VehicleNo$$

CREATE PROCEDURE PD1VehicleUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/D1Vehicle)') DO
    SET e = CONCAT('/root/D1Vehicle[', i, ']');
    INSERT INTO D1Vehicle (VehicleID, OrgID, VehicleNo, VehicleType, VehicleTypeName, VehicleBrand, VehicleModel, IsImport, PassengerVolume,
      VIN, EngineeNo, DeliveryCapacity, VehiclePower, Specification, Tonnage, TotalMass, VehicleStatus, VehicleUsage, VehicleUsageName,
      EquippedWay, LeaseBegDate, LeaseEndDate, LeaseMoney, BoughtDate, BoughtMoney, NextExamDate, InsrcBegDate, InsrcEndDate, IsLoan,
      RegDate, Registrar, RegOrgID, RegOrgName, OwnOrgID, OwnOrgName, UseOrgID, UseOrgName, IsOverProof, DrivingLicsPic, Remark,
      IsValid, ProjectName, LeaseCorp)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/VehicleNo')), WFXmlValue(x, CONCAT(e, '/VehicleType')), WFXmlValue(x, CONCAT(e, '/VehicleTypeName')),
      WFXmlValue(x, CONCAT(e, '/VehicleBrand')), WFXmlValue(x, CONCAT(e, '/VehicleModel')), (WFXmlValue(x, CONCAT(e, '/IsImport')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/PassengerVolume')), 0), WFXmlValue(x, CONCAT(e, '/VIN')), WFXmlValue(x, CONCAT(e, '/EngineeNo')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/DeliveryCapacity')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/VehiclePower')), 0),
      WFXmlValue(x, CONCAT(e, '/Specification')), IFNULL(WFXmlValue(x, CONCAT(e, '/Tonnage')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/TotalMass')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleStatus')), 0),
      WFXmlValue(x, CONCAT(e, '/VehicleUsage')), WFXmlValue(x, CONCAT(e, '/VehicleUsageName')), IFNULL(WFXmlValue(x, CONCAT(e, '/EquippedWay')), 0),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/LeaseBegDate'))), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/LeaseEndDate'))),
      IFNULL(WFXmlValue(x, CONCAT(e, '/LeaseMoney')), 0), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/BoughtDate'))),
      IFNULL(WFXmlValue(x, CONCAT(e, '/BoughtMoney')), 0), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/NextExamDate'))),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/InsrcBegDate'))), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/InsrcEndDate'))),
      (WFXmlValue(x, CONCAT(e, '/IsLoan')) = 'true'), IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()),
      WFXmlValue(x, CONCAT(e, '/Registrar')), WFXmlValue(x, CONCAT(e, '/RegOrgID')), WFXmlValue(x, CONCAT(e, '/RegOrgName')),
      WFXmlValue(x, CONCAT(e, '/OwnOrgID')), WFXmlValue(x, CONCAT(e, '/OwnOrgName')), WFXmlValue(x, CONCAT(e, '/UseOrgID')),
      WFXmlValue(x, CONCAT(e, '/UseOrgName')), (WFXmlValue(x, CONCAT(e, '/IsOverProof')) = 'true'), WFXmlValue(x, CONCAT(e, '/DrivingLicsPic')),
      WFXmlValue(x, CONCAT(e, '/Remark')), (IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')), 'true') = 'true'),
      WFXmlValue(x, CONCAT(e, '/ProjectName')), WFXmlValue(x, CONCAT(e, '/LeaseCorp')))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), VehicleNo = VALUES(VehicleNo), VehicleType = VALUES(VehicleType),
      VehicleTypeName = VALUES(VehicleTypeName), VehicleBrand = VALUES(VehicleBrand), VehicleModel = VALUES(VehicleModel),
      IsImport = VALUES(IsImport), PassengerVolume = VALUES(PassengerVolume), VIN = VALUES(VIN), EngineeNo = VALUES(EngineeNo),
      DeliveryCapacity = VALUES(DeliveryCapacity), VehiclePower = VALUES(VehiclePower), Specification = VALUES(Specification),
      Tonnage = VALUES(Tonnage), TotalMass = VALUES(TotalMass), VehicleStatus = VALUES(VehicleStatus), VehicleUsage = VALUES(VehicleUsage),
      VehicleUsageName = VALUES(VehicleUsageName), EquippedWay = VALUES(EquippedWay), LeaseBegDate = VALUES(LeaseBegDate),
      LeaseEndDate = VALUES(LeaseEndDate), LeaseMoney = VALUES(LeaseMoney), BoughtDate = VALUES(BoughtDate), BoughtMoney = VALUES(BoughtMoney),
      NextExamDate = VALUES(NextExamDate), InsrcBegDate = VALUES(InsrcBegDate), InsrcEndDate = VALUES(InsrcEndDate), IsLoan = VALUES(IsLoan),
      RegDate = VALUES(RegDate), Registrar = VALUES(Registrar), RegOrgID = VALUES(RegOrgID), RegOrgName = VALUES(RegOrgName),
      OwnOrgID = VALUES(OwnOrgID), OwnOrgName = VALUES(OwnOrgName), UseOrgID = VALUES(UseOrgID), UseOrgName = VALUES(UseOrgName),
      IsOverProof = VALUES(IsOverProof), DrivingLicsPic = VALUES(DrivingLicsPic), Remark = VALUES(Remark), IsValid = VALUES(IsValid),
      ProjectName = VALUES(ProjectName), LeaseCorp = VALUES(LeaseCorp);
    SET i = i + 1;
  END WHILE;
END$$

-- Drivers

CREATE PROCEDURE PD1VehicleDriverGet(IN EquippedWay VARCHAR(10), IN OrgID VARCHAR(36), IN DriverName VARCHAR(50))
  SELECT d.* FROM D1VehicleDriver d
  WHERE (IFNULL(EquippedWay, '') = '' OR d.EquippedWay = EquippedWay) AND (IFNULL(OrgID, '') = '' OR d.OrgID = OrgID)
    AND (IFNULL(DriverName, '') = '' OR d.DriverName LIKE CONCAT('%', DriverName, '%'))
  ORDER BY d.DriverName$$

CREATE PROCEDURE PD1VehicleDriverUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/D1VehicleDriver)') DO
    SET e = CONCAT('/root/D1VehicleDriver[', i, ']');
    INSERT INTO D1VehicleDriver (DriverID, OrgID, DriverName, EquippedWay, Sex, Hometown, IDNumber, WorkDate, PartyTime, LicenseType, LicenseNo,
      LicenseBegDate, Address, Contract, IsEmploye, Wage, Registrar, RegDate, DriverStatus, Remark, IsValid)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/DriverID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/DriverName')), WFXmlValue(x, CONCAT(e, '/EquippedWay')), WFXmlValue(x, CONCAT(e, '/Sex')),
      WFXmlValue(x, CONCAT(e, '/Hometown')), WFXmlValue(x, CONCAT(e, '/IDNumber')), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/WorkDate'))),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/PartyTime'))), WFXmlValue(x, CONCAT(e, '/LicenseType')), WFXmlValue(x, CONCAT(e, '/LicenseNo')),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/LicenseBegDate'))), WFXmlValue(x, CONCAT(e, '/Address')), WFXmlValue(x, CONCAT(e, '/Contract')),
      (WFXmlValue(x, CONCAT(e, '/IsEmploye')) = 'true'), IFNULL(WFXmlValue(x, CONCAT(e, '/Wage')), 0), WFXmlValue(x, CONCAT(e, '/Registrar')),
      IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()), WFXmlValue(x, CONCAT(e, '/DriverStatus')),
      WFXmlValue(x, CONCAT(e, '/Remark')), IF(WFXmlHas(x, CONCAT(e, '/IsValid')), WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', NULL))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), DriverName = VALUES(DriverName), EquippedWay = VALUES(EquippedWay), Sex = VALUES(Sex),
      Hometown = VALUES(Hometown), IDNumber = VALUES(IDNumber), WorkDate = VALUES(WorkDate), PartyTime = VALUES(PartyTime),
      LicenseType = VALUES(LicenseType), LicenseNo = VALUES(LicenseNo), LicenseBegDate = VALUES(LicenseBegDate), Address = VALUES(Address),
      Contract = VALUES(Contract), IsEmploye = VALUES(IsEmploye), Wage = VALUES(Wage), Registrar = VALUES(Registrar), RegDate = VALUES(RegDate),
      DriverStatus = VALUES(DriverStatus), Remark = VALUES(Remark), IsValid = VALUES(IsValid);
    SET i = i + 1;
  END WHILE;
END$$

-- Allotments: the vehicle moves to the receiving organisation and takes the handed-over mileage.

CREATE PROCEDURE PD1VehicleAllotGet(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50))
  SELECT a.VehicleAllotID, a.OrgID, a.Registrar, a.RegDate, a.VehicleID, IFNULL(a.VehicleNo, v.VehicleNo) AS VehicleNo,
    a.AllotOutOrgID, a.AllotOutOrgName, a.AllotInOrgID, a.AllotInOrgName, a.AllotOutMan, a.AllotInMan, a.AllotDate, a.VehicleMileage,
    a.VehicleCondition, a.AllotNo, a.AllotAddr, a.Remark, a.IsValid
  FROM D1VehicleAllot a LEFT JOIN D1Vehicle v ON v.VehicleID = a.VehicleID
  WHERE (IFNULL(OrgID, '') = '' OR OrgID IN (a.OrgID, a.AllotOutOrgID, a.AllotInOrgID))
    AND (D1FilterDate(BegDate) IS NULL OR a.AllotDate >= D1FilterDate(BegDate))
    AND (D1FilterDate(EndDate) IS NULL OR a.AllotDate <= D1FilterDate(EndDate))
    AND (IFNULL(VehicleNo, '') = '' OR IFNULL(a.VehicleNo, v.VehicleNo) LIKE CONCAT('%', VehicleNo, '%'))
  ORDER BY a.AllotDate, a.VehicleAllotID$$

CREATE PROCEDURE PD1VehicleAllotUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE vid VARCHAR(36);
  DECLARE org VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/D1VehicleAllot)') DO
    SET e = CONCAT('/root/D1VehicleAllot[', i, ']');
    SET vid = WFXmlValue(x, CONCAT(e, '/VehicleID'));
    SET org = WFXmlValue(x, CONCAT(e, '/AllotInOrgID'));
    INSERT INTO D1VehicleAllot (VehicleAllotID, OrgID, Registrar, RegDate, VehicleID, VehicleNo, AllotOutOrgID, AllotOutOrgName, AllotInOrgID,
      AllotInOrgName, AllotOutMan, AllotInMan, AllotDate, VehicleMileage, VehicleCondition, AllotNo, AllotAddr, Remark, IsValid)
    SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleAllotID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/Registrar')), IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()), vid,
      IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleNo')), (SELECT v.VehicleNo FROM D1Vehicle v WHERE v.VehicleID = vid)),
      IFNULL(WFXmlValue(x, CONCAT(e, '/AllotOutOrgID')), (SELECT v.OrgID FROM D1Vehicle v WHERE v.VehicleID = vid)),
      IFNULL(WFXmlValue(x, CONCAT(e, '/AllotOutOrgName')), (SELECT v.OwnOrgName FROM D1Vehicle v WHERE v.VehicleID = vid)),
      org, WFXmlValue(x, CONCAT(e, '/AllotInOrgName')), WFXmlValue(x, CONCAT(e, '/AllotOutMan')), WFXmlValue(x, CONCAT(e, '/AllotInMan')),
      IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/AllotDate'))), NOW()), IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleMileage')), 0),
      WFXmlValue(x, CONCAT(e, '/VehicleCondition')), WFXmlValue(x, CONCAT(e, '/AllotNo')), WFXmlValue(x, CONCAT(e, '/AllotAddr')),
      WFXmlValue(x, CONCAT(e, '/Remark')), IF(WFXmlHas(x, CONCAT(e, '/IsValid')), WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', NULL)
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), Registrar = VALUES(Registrar), RegDate = VALUES(RegDate), VehicleID = VALUES(VehicleID),
      VehicleNo = VALUES(VehicleNo), AllotOutOrgID = VALUES(AllotOutOrgID), AllotOutOrgName = VALUES(AllotOutOrgName),
      AllotInOrgID = VALUES(AllotInOrgID), AllotInOrgName = VALUES(AllotInOrgName), AllotOutMan = VALUES(AllotOutMan),
      AllotInMan = VALUES(AllotInMan), AllotDate = VALUES(AllotDate), VehicleMileage = VALUES(VehicleMileage),
      VehicleCondition = VALUES(VehicleCondition), AllotNo = VALUES(AllotNo), AllotAddr = VALUES(AllotAddr), Remark = VALUES(Remark),
      IsValid = VALUES(IsValid);
    IF org IS NOT NULL AND IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')), 'true') = 'true' THEN
      UPDATE D1Vehicle v SET v.OrgID = org, v.OwnOrgID = org, v.UseOrgID = org,
        v.OwnOrgName = IFNULL(WFXmlValue(x, CONCAT(e, '/AllotInOrgName')), v.OwnOrgName),
        v.UseOrgName = IFNULL(WFXmlValue(x, CONCAT(e, '/AllotInOrgName')), v.UseOrgName),
        v.Mileage = IF(IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleMileage')), 0) > 0, WFXmlValue(x, CONCAT(e, '/VehicleMileage')), v.Mileage)
      WHERE v.VehicleID = vid;
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- Mileage registrations (RegMonth yyyy-MM): the vehicle's mileage becomes the registered end, when higher.

CREATE PROCEDURE PD1VehicleMileageGet(IN OrgID VARCHAR(36), IN RegMonth VARCHAR(10))
  SELECT m.VehicleMileageID, m.OrgID, m.Registrar, m.RegDate, m.RegMonth, m.VehicleID, m.MileageBegin, m.MileageEnd,
    IFNULL(m.BrandModel, v.VehicleModel) AS BrandModel, IFNULL(m.EquippedWay, v.EquippedWay) AS EquippedWay,
    IFNULL(m.VehicleNo, v.VehicleNo) AS VehicleNo, m.Remark
  FROM D1VehicleMileage m LEFT JOIN D1Vehicle v ON v.VehicleID = m.VehicleID
  WHERE (IFNULL(OrgID, '') = '' OR m.OrgID = OrgID) AND (IFNULL(RegMonth, '') = '' OR m.RegMonth = RegMonth)
  ORDER BY m.RegMonth, VehicleNo$$

CREATE PROCEDURE PD1VehicleMileageUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/D1VehicleMileage)') DO
    SET e = CONCAT('/root/D1VehicleMileage[', i, ']');
    INSERT INTO D1VehicleMileage (VehicleMileageID, OrgID, Registrar, RegDate, RegMonth, VehicleID, MileageBegin, MileageEnd, BrandModel,
      EquippedWay, VehicleNo, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleMileageID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/Registrar')), IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()),
      WFXmlValue(x, CONCAT(e, '/RegMonth')), WFXmlValue(x, CONCAT(e, '/VehicleID')), IFNULL(WFXmlValue(x, CONCAT(e, '/MileageBegin')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/MileageEnd')), 0), WFXmlValue(x, CONCAT(e, '/BrandModel')), WFXmlValue(x, CONCAT(e, '/EquippedWay')),
      WFXmlValue(x, CONCAT(e, '/VehicleNo')), WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), Registrar = VALUES(Registrar), RegDate = VALUES(RegDate), RegMonth = VALUES(RegMonth),
      VehicleID = VALUES(VehicleID), MileageBegin = VALUES(MileageBegin), MileageEnd = VALUES(MileageEnd), BrandModel = VALUES(BrandModel),
      EquippedWay = VALUES(EquippedWay), VehicleNo = VALUES(VehicleNo), Remark = VALUES(Remark);
    UPDATE D1Vehicle v SET v.Mileage = GREATEST(v.Mileage, IFNULL(WFXmlValue(x, CONCAT(e, '/MileageEnd')), 0))
    WHERE v.VehicleID = WFXmlValue(x, CONCAT(e, '/VehicleID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Disposals: the vehicle's plate, model and organisations are copied in, and the vehicle is disposed.

CREATE PROCEDURE PD1VehicleDisposeGet(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50),
  IN DisposeType VARCHAR(50))
  SELECT d.* FROM D1VehicleDispose d
  WHERE (IFNULL(OrgID, '') = '' OR d.OrgID = OrgID)
    AND (D1FilterDate(BegDate) IS NULL OR IFNULL(d.DisposeTime, d.RegDate) >= D1FilterDate(BegDate))
    AND (D1FilterDate(EndDate) IS NULL OR IFNULL(d.DisposeTime, d.RegDate) <= D1FilterDate(EndDate))
    AND (IFNULL(VehicleNo, '') = '' OR d.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
    AND (IFNULL(DisposeType, '') = '' OR d.DisposeType = DisposeType)
  ORDER BY IFNULL(d.DisposeTime, d.RegDate), d.VehicleDisposeID$$

CREATE PROCEDURE PD1VehicleDisposeUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE vid VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/D1VehicleDispose)') DO
    SET e = CONCAT('/root/D1VehicleDispose[', i, ']');
    SET vid = WFXmlValue(x, CONCAT(e, '/VehicleID'));
    INSERT INTO D1VehicleDispose (VehicleDisposeID, OrgID, Registrar, RegDate, VehicleID, DisposeTime, DisposeType, DisposeIncome, Transactor,
      Remark, VehicleNo, VehicleModel, UseOrgName, OwnOrgName)
    SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleDisposeID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/Registrar')), IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()), vid,
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/DisposeTime'))), WFXmlValue(x, CONCAT(e, '/DisposeType')), WFXmlValue(x, CONCAT(e, '/DisposeIncome')),
      WFXmlValue(x, CONCAT(e, '/Transactor')), WFXmlValue(x, CONCAT(e, '/Remark')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleNo')), (SELECT v.VehicleNo FROM D1Vehicle v WHERE v.VehicleID = vid)),
      IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleModel')), (SELECT v.VehicleModel FROM D1Vehicle v WHERE v.VehicleID = vid)),
      IFNULL(WFXmlValue(x, CONCAT(e, '/UseOrgName')), (SELECT v.UseOrgName FROM D1Vehicle v WHERE v.VehicleID = vid)),
      IFNULL(WFXmlValue(x, CONCAT(e, '/OwnOrgName')), (SELECT v.OwnOrgName FROM D1Vehicle v WHERE v.VehicleID = vid))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), Registrar = VALUES(Registrar), RegDate = VALUES(RegDate), VehicleID = VALUES(VehicleID),
      DisposeTime = VALUES(DisposeTime), DisposeType = VALUES(DisposeType), DisposeIncome = VALUES(DisposeIncome),
      Transactor = VALUES(Transactor), Remark = VALUES(Remark), VehicleNo = VALUES(VehicleNo), VehicleModel = VALUES(VehicleModel),
      UseOrgName = VALUES(UseOrgName), OwnOrgName = VALUES(OwnOrgName);
    UPDATE D1Vehicle v SET v.VehicleStatus = 2 WHERE v.VehicleID = vid;
    SET i = i + 1;
  END WHILE;
END$$

-- Usages: the vehicle's plate, type and seats come from it; its mileage grows by the trip's expected
-- mileage (by the change of it when a usage is saved again).

CREATE PROCEDURE PD1VehicleUsageGet(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50))
  SELECT u.VehicleUsageID, u.OrgID, u.Registrar, u.RegDate, u.VehicleID, u.UseType, u.UseOrgID, u.UseOrgName, u.Passenger, u.DriverID,
    IFNULL(u.DriverName, d.DriverName) AS DriverName, u.UseTime, u.OutSetAddr, u.DestinationAddr, u.ExpectedMileages, u.ExpectedDays,
    u.PassengerNo, u.`Usage`, u.UsageName, u.Contract, u.VehicleRequire, v.VehicleNo, v.PassengerVolume, u.Remark, v.VehicleType,
    v.VehicleTypeName
  FROM D1VehicleUsage u
  LEFT JOIN D1Vehicle v ON v.VehicleID = u.VehicleID
  LEFT JOIN D1VehicleDriver d ON d.DriverID = u.DriverID
  WHERE (IFNULL(OrgID, '') = '' OR u.OrgID = OrgID)
    AND (D1FilterDate(BegDate) IS NULL OR u.UseTime >= D1FilterDate(BegDate))
    AND (D1FilterDate(EndDate) IS NULL OR u.UseTime <= D1FilterDate(EndDate))
    AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
  ORDER BY u.UseTime, u.VehicleUsageID$$

CREATE PROCEDURE PD1VehicleUsageUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE uid VARCHAR(36);
  DECLARE vid VARCHAR(36);
  DECLARE oldMiles INT;
  DECLARE oldVehicle VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/D1VehicleUsage)') DO
    SET e = CONCAT('/root/D1VehicleUsage[', i, ']');
    SET uid = IFNULL(WFXmlValue(x, CONCAT(e, '/VehicleUsageID')), CAST(UUID() AS CHAR(36)));
    SET vid = WFXmlValue(x, CONCAT(e, '/VehicleID'));
    SET oldMiles = NULL, oldVehicle = NULL;
    SELECT u.ExpectedMileages, u.VehicleID INTO oldMiles, oldVehicle FROM D1VehicleUsage u WHERE u.VehicleUsageID = uid;
    INSERT INTO D1VehicleUsage (VehicleUsageID, OrgID, Registrar, RegDate, VehicleID, UseType, UseOrgID, UseOrgName, Passenger, DriverID,
      DriverName, UseTime, OutSetAddr, DestinationAddr, ExpectedMileages, ExpectedDays, PassengerNo, `Usage`, UsageName, Contract,
      VehicleRequire, Remark)
    VALUES (uid, WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/Registrar')),
      IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/RegDate'))), NOW()), vid, WFXmlValue(x, CONCAT(e, '/UseType')),
      WFXmlValue(x, CONCAT(e, '/UseOrgID')), WFXmlValue(x, CONCAT(e, '/UseOrgName')), WFXmlValue(x, CONCAT(e, '/Passenger')),
      WFXmlValue(x, CONCAT(e, '/DriverID')), WFXmlValue(x, CONCAT(e, '/DriverName')), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/UseTime'))),
      WFXmlValue(x, CONCAT(e, '/OutSetAddr')), WFXmlValue(x, CONCAT(e, '/DestinationAddr')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ExpectedMileages')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/ExpectedDays')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/PassengerNo')), 0), WFXmlValue(x, CONCAT(e, '/Usage')), WFXmlValue(x, CONCAT(e, '/UsageName')),
      WFXmlValue(x, CONCAT(e, '/Contract')), WFXmlValue(x, CONCAT(e, '/VehicleRequire')), WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), Registrar = VALUES(Registrar), RegDate = VALUES(RegDate), VehicleID = VALUES(VehicleID),
      UseType = VALUES(UseType), UseOrgID = VALUES(UseOrgID), UseOrgName = VALUES(UseOrgName), Passenger = VALUES(Passenger),
      DriverID = VALUES(DriverID), DriverName = VALUES(DriverName), UseTime = VALUES(UseTime), OutSetAddr = VALUES(OutSetAddr),
      DestinationAddr = VALUES(DestinationAddr), ExpectedMileages = VALUES(ExpectedMileages), ExpectedDays = VALUES(ExpectedDays),
      PassengerNo = VALUES(PassengerNo), `Usage` = VALUES(`Usage`), UsageName = VALUES(UsageName), Contract = VALUES(Contract),
      VehicleRequire = VALUES(VehicleRequire), Remark = VALUES(Remark);
    UPDATE D1Vehicle v SET v.Mileage = GREATEST(v.Mileage - IFNULL(oldMiles, 0), 0) WHERE v.VehicleID = oldVehicle;
    UPDATE D1Vehicle v SET v.Mileage = v.Mileage + IFNULL(WFXmlValue(x, CONCAT(e, '/ExpectedMileages')), 0) WHERE v.VehicleID = vid;
    SET i = i + 1;
  END WHILE;
END$$

-- Reports: OrgID covers the organisations under it; BegDate/EndDate the period; VehicleNo a part of the
-- plate; UseOrgID and VehicleType the vehicle's. Each takes its own filter under the name GetPD1ReportOfAllVehicles
-- gives it (EquippedWay, DisposeType, VehicleUsage).

-- Every vehicle the organisations held in the period (bought by its end, not disposed before its start),
-- with its usages in the period.
CREATE PROCEDURE PD1ReportOfAllVehicles(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50),
  IN EquippedWay VARCHAR(10), IN UseOrgID VARCHAR(36), IN VehicleType VARCHAR(50))
  SELECT v.VehicleID, v.VehicleNo, v.VehicleType, v.VehicleTypeName, v.VehicleBrand, v.VehicleModel, v.EquippedWay, v.OrgID, v.OwnOrgName,
    v.UseOrgID, v.UseOrgName, v.BoughtDate, v.BoughtMoney, v.VehicleStatus, v.Mileage,
    (SELECT COUNT(*) FROM D1VehicleUsage u WHERE u.VehicleID = v.VehicleID
      AND (D1FilterDate(BegDate) IS NULL OR u.UseTime >= D1FilterDate(BegDate)) AND (D1FilterDate(EndDate) IS NULL OR u.UseTime <= D1FilterDate(EndDate))) AS UsageCount,
    (SELECT IFNULL(SUM(u.ExpectedMileages), 0) FROM D1VehicleUsage u WHERE u.VehicleID = v.VehicleID
      AND (D1FilterDate(BegDate) IS NULL OR u.UseTime >= D1FilterDate(BegDate)) AND (D1FilterDate(EndDate) IS NULL OR u.UseTime <= D1FilterDate(EndDate))) AS UsageMileages
  FROM D1Vehicle v
  WHERE v.IsValid AND (IFNULL(OrgID, '') = '' OR D1OrgUnder(v.OrgID, OrgID))
    AND (D1FilterDate(EndDate) IS NULL OR v.BoughtDate IS NULL OR v.BoughtDate <= D1FilterDate(EndDate))
    AND (D1FilterDate(BegDate) IS NULL OR NOT EXISTS (SELECT 1 FROM D1VehicleDispose d WHERE d.VehicleID = v.VehicleID
      AND IFNULL(d.DisposeTime, d.RegDate) < D1FilterDate(BegDate)))
    AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
    AND (IFNULL(EquippedWay, '') = '' OR v.EquippedWay = EquippedWay)
    AND (IFNULL(UseOrgID, '') = '' OR v.UseOrgID = UseOrgID)
    AND (IFNULL(VehicleType, '') = '' OR v.VehicleType = VehicleType)
  ORDER BY v.OrgID, v.VehicleNo$$

-- The changes of the period: allotments (out of or into the organisations) and disposals (of DisposeType,
-- which leaves the allotments out), by date.
CREATE PROCEDURE PD1ReportOfVehicleChange(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50),
  IN DisposeType VARCHAR(50), IN UseOrgID VARCHAR(36), IN VehicleType VARCHAR(50))
  SELECT c.* FROM (
    SELECT 'Allot' AS ChangeType, a.VehicleAllotID AS ChangeID, a.AllotDate AS ChangeDate, v.VehicleID, v.VehicleNo, v.VehicleTypeName,
      v.VehicleModel, a.AllotOutOrgID AS FromOrgID, a.AllotOutOrgName AS FromOrgName, a.AllotInOrgID AS ToOrgID, a.AllotInOrgName AS ToOrgName,
      NULL AS DisposeType, NULL AS DisposeIncome, a.VehicleMileage, a.Remark
    FROM D1VehicleAllot a JOIN D1Vehicle v ON v.VehicleID = a.VehicleID
    WHERE IFNULL(a.IsValid, 1) AND IFNULL(DisposeType, '') = ''
      AND (IFNULL(OrgID, '') = '' OR D1OrgUnder(a.AllotOutOrgID, OrgID) OR D1OrgUnder(a.AllotInOrgID, OrgID))
      AND (D1FilterDate(BegDate) IS NULL OR a.AllotDate >= D1FilterDate(BegDate)) AND (D1FilterDate(EndDate) IS NULL OR a.AllotDate <= D1FilterDate(EndDate))
      AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
      AND (IFNULL(UseOrgID, '') = '' OR v.UseOrgID = UseOrgID) AND (IFNULL(VehicleType, '') = '' OR v.VehicleType = VehicleType)
    UNION ALL
    SELECT 'Dispose', d.VehicleDisposeID, IFNULL(d.DisposeTime, d.RegDate), v.VehicleID, IFNULL(d.VehicleNo, v.VehicleNo), v.VehicleTypeName,
      IFNULL(d.VehicleModel, v.VehicleModel), v.OrgID, IFNULL(d.OwnOrgName, v.OwnOrgName), NULL, NULL, d.DisposeType, d.DisposeIncome,
      v.Mileage, d.Remark
    FROM D1VehicleDispose d JOIN D1Vehicle v ON v.VehicleID = d.VehicleID
    WHERE (IFNULL(DisposeType, '') = '' OR d.DisposeType = DisposeType)
      AND (IFNULL(OrgID, '') = '' OR D1OrgUnder(v.OrgID, OrgID))
      AND (D1FilterDate(BegDate) IS NULL OR IFNULL(d.DisposeTime, d.RegDate) >= D1FilterDate(BegDate))
      AND (D1FilterDate(EndDate) IS NULL OR IFNULL(d.DisposeTime, d.RegDate) <= D1FilterDate(EndDate))
      AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
      AND (IFNULL(UseOrgID, '') = '' OR v.UseOrgID = UseOrgID) AND (IFNULL(VehicleType, '') = '' OR v.VehicleType = VehicleType)) c
  ORDER BY c.ChangeDate, c.ChangeType, c.ChangeID$$

-- The vehicles of a use (VehicleUsage, the vehicle's purpose; every vehicle with a purpose when empty) with
-- their usages, days and mileage in the period.
CREATE PROCEDURE PD1ReportOfSpecialVehicles(IN OrgID VARCHAR(36), IN BegDate VARCHAR(30), IN EndDate VARCHAR(30), IN VehicleNo VARCHAR(50),
  IN VehicleUsage VARCHAR(50), IN UseOrgID VARCHAR(36), IN VehicleType VARCHAR(50))
  SELECT v.VehicleID, v.VehicleNo, v.VehicleTypeName, v.VehicleModel, v.VehicleUsage, v.VehicleUsageName, v.OwnOrgName, v.UseOrgName,
    v.VehicleStatus, v.Mileage, COUNT(u.VehicleUsageID) AS UsageCount, IFNULL(SUM(u.ExpectedDays), 0) AS UsageDays,
    IFNULL(SUM(u.ExpectedMileages), 0) AS UsageMileages
  FROM D1Vehicle v
  LEFT JOIN D1VehicleUsage u ON u.VehicleID = v.VehicleID
    AND (D1FilterDate(BegDate) IS NULL OR u.UseTime >= D1FilterDate(BegDate)) AND (D1FilterDate(EndDate) IS NULL OR u.UseTime <= D1FilterDate(EndDate))
  WHERE v.IsValid AND IF(IFNULL(VehicleUsage, '') = '', IFNULL(v.VehicleUsage, '') <> '', v.VehicleUsage = VehicleUsage)
    AND (IFNULL(OrgID, '') = '' OR D1OrgUnder(v.OrgID, OrgID))
    AND (IFNULL(VehicleNo, '') = '' OR v.VehicleNo LIKE CONCAT('%', VehicleNo, '%'))
    AND (IFNULL(UseOrgID, '') = '' OR v.UseOrgID = UseOrgID) AND (IFNULL(VehicleType, '') = '' OR v.VehicleType = VehicleType)
  GROUP BY v.VehicleID
  ORDER BY v.VehicleUsage, v.VehicleNo$$

DELIMITER ;
