-- 006 AEMO Market Notices: the notice table and the procedure the plugin's poll calls
-- (DataAccessManager.ReadData("MarketNoticeData", ..., { StartDate }, false)).
-- Column order is the order of the plugin's typed DataSet MarketNoticeData.MARKETNOTICEDATA.

CREATE TABLE IF NOT EXISTS MARKETNOTICEDATA (
	NOTICEID DECIMAL(10,0) NOT NULL,
	EFFECTIVEDATE DATETIME NULL,
	TYPEID VARCHAR(25) NULL,
	NOTICETYPE VARCHAR(25) NULL,
	LASTCHANGED DATETIME NULL,
	REASON TEXT NULL,
	EXTERNALREFERENCE VARCHAR(255) NULL,
	PRIMARY KEY (NOTICEID),
	KEY ix_marketnoticedata_effectivedate (EFFECTIVEDATE),
	KEY ix_marketnoticedata_lastchanged (LASTCHANGED)
);

DELIMITER //

-- Notices issued or changed since StartDate (the plugin asks for the last seven days).
CREATE OR REPLACE PROCEDURE MarketNoticeData(IN StartDate DATETIME)
BEGIN
	SELECT m.NOTICEID, m.EFFECTIVEDATE, m.TYPEID, m.NOTICETYPE, m.LASTCHANGED, m.REASON, m.EXTERNALREFERENCE
	FROM MARKETNOTICEDATA m
	WHERE m.EFFECTIVEDATE >= StartDate OR m.LASTCHANGED >= StartDate
	ORDER BY m.NOTICEID DESC;
END //

DELIMITER ;
