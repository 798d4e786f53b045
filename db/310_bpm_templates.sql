-- The template of a task instance's workflow: P1GetWFTemplateByWFTaskInstanceID (009 BPMObjectManager.GetWFTemplatesByTaskID),
-- through which the service's SubmitWorkflow reads the XAML that the engine resumes.
DELIMITER $$
CREATE PROCEDURE P1GetWFTemplateByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
BEGIN
  SELECT t.* FROM WFTemplate t
  JOIN WFInstance i ON i.WFTemplateID = t.WFTemplateID
  JOIN WFTaskInstance k ON k.WFInstanceID = i.WFInstanceID
  WHERE k.WFTaskInstanceID = p_WFTaskInstanceID;
END$$
DELIMITER ;
