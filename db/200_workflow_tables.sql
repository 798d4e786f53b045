-- Tables of the workflow path (008's engine and 006's activities through 009): templates, task
-- templates, route rules, instances, task instances, tracking events, and what the activities read
-- beside them (form items with their values, approvers, system parameters).
-- Ids are strings (GuidFormat=None); enums are their numbers; bools TINYINT(1).

CREATE TABLE WFTemplate (
  WFTemplateID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFBisTypeID VARCHAR(36), WFTemplateCode VARCHAR(100), WFTemplateName VARCHAR(200),
  WFTemplateVer VARCHAR(20), WFTemplateType VARCHAR(50), StartFormName VARCHAR(200),
  FormTemplateID VARCHAR(36), WFTemplateData LONGTEXT, WFLoadXaml LONGTEXT,
  CreateUserID VARCHAR(36), CreateDeptID VARCHAR(36), IsControlBudge TINYINT(1) NOT NULL DEFAULT 0,
  CreateDT DATETIME, SignOutDeptID VARCHAR(36), SignOutUserID VARCHAR(36), Description VARCHAR(500),
  WFTemplateStatus SMALLINT NOT NULL DEFAULT 0, IsValid TINYINT(1) NOT NULL DEFAULT 1, IconPath VARCHAR(200)
);

CREATE TABLE WFTaskTemplate (
  WFTaskTemplateID VARCHAR(36) NOT NULL PRIMARY KEY,
  InheritWFTaskTemplateID VARCHAR(36), WFTemplateID VARCHAR(36), WFTaskTemplateCode VARCHAR(100),
  ApprovalValue INT NOT NULL DEFAULT 0, WFTaskTemplateName VARCHAR(200), UserID VARCHAR(36),
  OrgID VARCHAR(36), OrgFormItems VARCHAR(500), DutyID VARCHAR(36), Expand VARCHAR(500), Tag VARCHAR(200),
  TimeLimitUnit VARCHAR(10), TimeLimit INT NOT NULL DEFAULT 0, OverTimeOperate VARCHAR(10),
  IsJumpSelf TINYINT(1) NOT NULL DEFAULT 0, IsRepeat TINYINT(1) NOT NULL DEFAULT 0,
  WFTaskTemplateType INT NOT NULL DEFAULT 0, SignCheck INT NOT NULL DEFAULT 0, PassPercentage SMALLINT NOT NULL DEFAULT 0,
  IsDynamicNext TINYINT(1) NOT NULL DEFAULT 0, IsDynamicSign TINYINT(1) NOT NULL DEFAULT 0,
  Description VARCHAR(500), WFTaskTemplateStatus SMALLINT NOT NULL DEFAULT 0, IsValid TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE WFRouteExpression (
  RouteExpressionID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTaskTemplateID VARCHAR(36) NOT NULL, RouteExpression VARCHAR(2000), RouteValue VARCHAR(200),
  ListOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE WFInstance (
  WFInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTemplateID VARCHAR(36), WFInstanceCode VARCHAR(200), WFInstanceName VARCHAR(500),
  Secrecy INT NOT NULL DEFAULT 0, Priority INT NOT NULL DEFAULT 0,
  StartDT DATETIME, EndDT DATETIME, ExpirationDT DATETIME, ExpirationInt INT NOT NULL DEFAULT 0,
  `Desc` VARCHAR(500), StartDeptID VARCHAR(36), StartDutyID VARCHAR(36), SuspendDT DATETIME,
  SuspendTotalSeconds INT NOT NULL DEFAULT 0, IsSubWFInstance TINYINT(1) NOT NULL DEFAULT 0,
  PWFInstanceID VARCHAR(36), IsCallBack TINYINT(1) NOT NULL DEFAULT 0, IsTestData TINYINT(1) NOT NULL DEFAULT 0,
  CallBackTag VARCHAR(200), StartUserID VARCHAR(36), WFInstanceStatus INT NOT NULL DEFAULT 0,
  IgnoreWFTaskTemplateID VARCHAR(2000)
);

CREATE TABLE WFTaskInstance (
  WFTaskInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), WFTemplateID VARCHAR(36), WFTaskTemplateID VARCHAR(36),
  PreWFTaskInstanceID VARCHAR(36), PWFTaskInstanceID VARCHAR(36),
  WFTaskInstanceName VARCHAR(200), WFTaskInstanceCode VARCHAR(200), StartDT DATETIME, EndDT DATETIME,
  Operator VARCHAR(100), OperatorID VARCHAR(36), UserID VARCHAR(36), OrgID VARCHAR(36), DutyID VARCHAR(36),
  SuccessMsg VARCHAR(200), WFTaskInstanceStatus INT NOT NULL DEFAULT 0, WFTaskInstanceType INT NOT NULL DEFAULT 0,
  BookMark VARCHAR(500), Description VARCHAR(2000), ApprovalOpinion VARCHAR(2000), FaultDetails TEXT,
  IsSendSMS TINYINT(1), IsSendOAMsg TINYINT(1),
  KEY (WFInstanceID)
);

CREATE TABLE WFInstanceEvent (
  WFInstanceEventID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), RecordNumber BIGINT, EventState VARCHAR(100), TraceLevel SMALLINT,
  Reason TEXT, ExceptionDetails TEXT, SerializedAnnotations TEXT, CreateDT DATETIME
);

CREATE TABLE WFTaskInstanceEvent (
  WFTaskInstanceEventID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTaskInstanceID VARCHAR(100), WFInstanceID VARCHAR(36), RecordNumber BIGINT, EventState VARCHAR(100),
  TraceLevel SMALLINT, WFTaskInstanceName VARCHAR(200), SerializedArguments TEXT, SerializedVariables TEXT,
  CreateDT DATETIME
);

CREATE TABLE ExtendedTaskEvent (
  ExtendedTaskEventID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTaskInstanceID VARCHAR(100), WFInstanceID VARCHAR(36), RecordNumber BIGINT, TraceLevel SMALLINT,
  WFTaskInstanceName VARCHAR(200), ChildWFTaskInstanceID VARCHAR(100), ChildWFTaskInstanceName VARCHAR(200),
  FaultWFTaskInstanceID VARCHAR(100), FaultWFTaskInstanceName VARCHAR(200), FaultDetails TEXT,
  SerializedAnnotations TEXT, CreateDT DATETIME
);

CREATE TABLE FormTemplateItem (
  FormTemplateItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormTemplateID VARCHAR(36), SubFormTemplateID VARCHAR(36), ListOrder INT NOT NULL DEFAULT 0,
  ItemName VARCHAR(100), DisplayName VARCHAR(200), IsDetail TINYINT(1) NOT NULL DEFAULT 0,
  ColOrder SMALLINT NOT NULL DEFAULT 0, ItemType INT NOT NULL DEFAULT 0, ResourceTypeID VARCHAR(36),
  IndicatorID VARCHAR(36), DefaultValue VARCHAR(500), DataType SMALLINT NOT NULL DEFAULT 0,
  Digits SMALLINT NOT NULL DEFAULT 0, Formula VARCHAR(2000), IsFill TINYINT(1) NOT NULL DEFAULT 0,
  IsInWF TINYINT(1) NOT NULL DEFAULT 0, ControlType VARCHAR(50)
);

CREATE TABLE FormInstance (
  FormInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), FormTemplateID VARCHAR(36), FormInstanceCode VARCHAR(200),
  FormInstanceData LONGTEXT, BisDate DATETIME, CreateDeptID VARCHAR(36), CreateUserID VARCHAR(36),
  Creator VARCHAR(100), CreateDT DATETIME, IsCompleted TINYINT(1) NOT NULL DEFAULT 0,
  Description VARCHAR(500), FormTemplateStyle VARCHAR(200),
  KEY (WFInstanceID)
);

CREATE TABLE FormData (
  FormDataID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormInstanceID VARCHAR(36), BisDate DATETIME, RowNum INT NOT NULL DEFAULT 0, FormTemplateItemID VARCHAR(36),
  DataValue VARCHAR(2000), UserID VARCHAR(36), DataName VARCHAR(500), DataFullName VARCHAR(1000),
  KEY (FormInstanceID)
);

-- Approvers: users (005 CYUser) hold duties in organisations (CYUserDuty). The authorization side
-- owns these and the system parameters; they are made here only when it has not made them.
CREATE TABLE IF NOT EXISTS CYUser (
  UserID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserCode VARCHAR(50), UserName VARCHAR(50) NOT NULL, Password VARCHAR(100), EmployeeID VARCHAR(36),
  IsValid BOOLEAN NOT NULL DEFAULT TRUE, IsAdmin BOOLEAN NOT NULL DEFAULT FALSE, EffDate DATETIME, ExpDate DATETIME
);

CREATE TABLE IF NOT EXISTS CYUserDuty (
  UserDutyID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserID VARCHAR(36) NOT NULL, OrgID VARCHAR(36) NOT NULL, DutyID VARCHAR(36) NOT NULL
);

-- System parameters (OAIntegrated, IM: "True"/"False").
CREATE TABLE IF NOT EXISTS SysParameter (
  SysParameterCode VARCHAR(50) NOT NULL PRIMARY KEY,
  SysParameterName VARCHAR(100), SysParameterValue VARCHAR(500), Remark VARCHAR(500), DataType SMALLINT NOT NULL DEFAULT 0
);
