-- Business types of workflows (012 WFBisType) and P1GetAllWFBisType (009 BPMObjectManager.GetAllWFBisTypes).
CREATE TABLE WFBisType (
  WFBisTypeID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFBisTypeCode VARCHAR(50) NOT NULL,
  WFBisTypeName VARCHAR(100) NOT NULL,
  Description VARCHAR(200),
  IsValid BOOLEAN NOT NULL DEFAULT TRUE,
  GroupName VARCHAR(100),
  IconPath VARCHAR(200)
);

INSERT INTO WFBisType (WFBisTypeID, WFBisTypeCode, WFBisTypeName, IsValid)
VALUES ('10000000-0000-0000-0000-000000000001', 'FYBX', '费用报销', TRUE);

DELIMITER $$
CREATE PROCEDURE P1GetAllWFBisType()
BEGIN
  SELECT WFBisTypeID, WFBisTypeCode, WFBisTypeName, Description, IsValid, GroupName, IconPath
  FROM WFBisType ORDER BY WFBisTypeCode;
END$$
DELIMITER ;
