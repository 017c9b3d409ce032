-- Core schema: the data-type catalogue and the time-series values per data type, with the procedures
-- that the data layer (lornelix.Data.DataAccess.AppData) calls. Loaded first; later files add their tables.
--
-- How the program calls procedures (LorneLix.Data.DatabaseAccess.DataAccessManager), the rule every file follows:
--   ReadData(cmd, table, params)  -> CALL cmd(...): each parameter is named exactly as the caller's dictionary key.
--                                    Result columns are matched to the caller's DataTable columns by name.
--   UpdateData(table, cmd)        -> for each Added row: CALL cmd(...) with one parameter per DataTable column,
--                                    named as the column; for each Deleted row: CALL cmd_Delete(...) with
--                                    parameters Original_<column> (original values). One transaction.
--   DeleteData(cmd, params)       -> CALL cmd_Delete(...) with the given parameters.
--   A procedure gets only the parameters it declares; declare just the ones you need.
-- Inside a routine a parameter shadows a column of the same name: qualify every column with a table alias.
-- Times are NEM time (UTC+10, no daylight saving); XValue is the END of the interval.
-- Re-runnable: tables are created if missing, procedures replaced, catalogue rows upserted.

CREATE TABLE IF NOT EXISTS data_type (
	DataTypeId VARCHAR(128) NOT NULL,
	Description VARCHAR(255) NULL,
	Unit VARCHAR(32) NULL,
	IntervalMinutes SMALLINT NULL,
	Format VARCHAR(64) NULL,              -- .NET numeric format of the values
	SingleValueFormat VARCHAR(64) NULL,   -- .NET date format of the type's single value (its latest time)
	PRIMARY KEY (DataTypeId)
);

CREATE TABLE IF NOT EXISTS time_series_value (
	DataTypeId VARCHAR(128) NOT NULL,
	XValue DATETIME NOT NULL,
	YValue DOUBLE NULL,
	PRIMARY KEY (DataTypeId, XValue)
);

-- Catalogue: region series are named <Region>.<key> (the keys the Analysis RegionMapping uses),
-- interconnector series <Interconnector>.<MWFLOW|IMPORTLIMIT|EXPORTLIMIT>,
-- and TrendingEstimatedTradingPriceRRP<Region> (named literally by the Predispatch Convergence analyser).
INSERT INTO data_type (DataTypeId, Description, Unit, IntervalMinutes, Format, SingleValueFormat)
SELECT s.* FROM (
SELECT CONCAT(r.RegionId, '.', k.KeyName), CONCAT(r.RegionId, ' ', k.Description), k.Unit, k.IntervalMinutes,
	CASE k.Unit WHEN '$/MWh' THEN '#,##0.00' ELSE '#,##0' END, 'dd/MM/yyyy HH:mm'
FROM (SELECT 'NSW1' AS RegionId UNION ALL SELECT 'QLD1' UNION ALL SELECT 'VIC1' UNION ALL SELECT 'SA1' UNION ALL SELECT 'TAS1') r
CROSS JOIN (
	SELECT '30MIN_PRICE' AS KeyName, 'trading price' AS Description, '$/MWh' AS Unit, 30 AS IntervalMinutes
	UNION ALL SELECT '30MIN_DEMAND', 'demand', 'MW', 30
	UNION ALL SELECT '30MIN_SUPPLY', 'supply', 'MW', 30
	UNION ALL SELECT '30MINPD_PRICE', 'predispatch price', '$/MWh', 30
	UNION ALL SELECT '30MINPD_DEMAND', 'predispatch demand', 'MW', 30
	UNION ALL SELECT '30MINPD_SUPPLY', 'predispatch supply', 'MW', 30
	UNION ALL SELECT '30MINPDV_PRICE', 'predispatch price for one period by run', '$/MWh', 30
	UNION ALL SELECT '5MIN_PRICE', 'dispatch price', '$/MWh', 5
	UNION ALL SELECT '5MIN_DEMAND', 'dispatch demand', 'MW', 5
	UNION ALL SELECT '5MIN_SUPPLY', 'dispatch supply', 'MW', 5
	UNION ALL SELECT '5MINPD_PRICE', '5-minute predispatch price', '$/MWh', 5
	UNION ALL SELECT '5MINPD_DEMAND', '5-minute predispatch demand', 'MW', 5
	UNION ALL SELECT '5MINPD_SUPPLY', '5-minute predispatch supply', 'MW', 5
) k
UNION ALL
SELECT CONCAT('TrendingEstimatedTradingPriceRRP', r.RegionId), CONCAT(r.RegionId, ' estimated trading price by run'), '$/MWh', 30, '#,##0.00', 'dd/MM/yyyy HH:mm'
FROM (SELECT 'NSW1' AS RegionId UNION ALL SELECT 'QLD1' UNION ALL SELECT 'VIC1' UNION ALL SELECT 'SA1' UNION ALL SELECT 'TAS1') r
UNION ALL
SELECT CONCAT(i.InterconnectorId, '.', m.Measure), CONCAT(i.InterconnectorId, ' ', m.Description), 'MW', 5, '#,##0', 'dd/MM/yyyy HH:mm'
FROM (SELECT 'NSW1-QLD1' AS InterconnectorId UNION ALL SELECT 'N-Q-MNSP1' UNION ALL SELECT 'VIC1-NSW1'
	UNION ALL SELECT 'V-SA' UNION ALL SELECT 'V-S-MNSP1' UNION ALL SELECT 'T-V-MNSP1') i
CROSS JOIN (SELECT 'MWFLOW' AS Measure, 'flow' AS Description UNION ALL SELECT 'IMPORTLIMIT', 'import limit'
	UNION ALL SELECT 'EXPORTLIMIT', 'export limit') m
) s
ON DUPLICATE KEY UPDATE Description = VALUES(Description), Unit = VALUES(Unit), IntervalMinutes = VALUES(IntervalMinutes),
	Format = VALUES(Format), SingleValueFormat = VALUES(SingleValueFormat);

DELIMITER //

-- AppData.LoadSettings: the whole catalogue.
CREATE OR REPLACE PROCEDURE DT_GetDataTypes()
BEGIN
	SELECT d.DataTypeId, d.Description, d.Unit, d.IntervalMinutes, d.Format, d.SingleValueFormat
	FROM data_type d
	ORDER BY d.DataTypeId;
END //

-- AppData.ReadTimeSpanValueData: values of one data type with StartDate <= XValue <= EndDate, newest first.
CREATE OR REPLACE PROCEDURE TSV_ReadTimeSpanValueData(IN DataType VARCHAR(128), IN StartDate DATETIME, IN EndDate DATETIME)
BEGIN
	SELECT v.XValue, v.YValue
	FROM time_series_value v
	WHERE v.DataTypeId = DataType AND v.XValue BETWEEN StartDate AND EndDate
	ORDER BY v.XValue DESC;
END //

-- AppData.ReadSingleValueData: one row, SingleValue = the latest XValue of the data type (NULL when it has none).
CREATE OR REPLACE PROCEDURE SV_ReadSingleValueData(IN DataType VARCHAR(128))
BEGIN
	SELECT MAX(v.XValue) AS SingleValue
	FROM time_series_value v
	WHERE v.DataTypeId = DataType;
END //

DELIMITER ;
