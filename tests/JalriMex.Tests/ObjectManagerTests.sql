-- Rows for P1BYJBlnGet (db/370), sent by ObjectManagerTests as one command: a numbered voucher of org o1
-- whose entry on the imprest account (1221) has employee e1 as its assistant item.
REPLACE INTO Certificate (VchID, VchNO, OrgID, VchDate) VALUES ('om-v1', 1, 'o1', '2031-01-01');
REPLACE INTO Journalizing (VchEntryID, VchID, AcctCodes, ODMoney, OCMoney, Direction) VALUES ('om-j1', 'om-v1', '1221', 1234.50, 0, 'D');
REPLACE INTO AsstEntry (AsstEntryID, VchEntryID, AsstItemID) VALUES ('om-a1', 'om-j1', 'e1');
