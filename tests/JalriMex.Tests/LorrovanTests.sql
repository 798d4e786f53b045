-- Procedure of LorrovanTests, sent by the tests as one command (no DELIMITER lines).
CREATE OR REPLACE PROCEDURE TestLorrovanDictItemGet(IN p_DictSortID VARCHAR(36), IN p_PID VARCHAR(36))
  SELECT CONCAT(p_DictSortID, '-', p_PID) AS DictItemID, 'item' AS DictItemName;
