-- Analysis (003): what the analysers read beyond sql/00_core.sql.
--
-- The analysers read market series through AppData.ReadTimeSpanValueData (TSV_ReadTimeSpanValueData of
-- 00_core.sql) by the DataName of 003's RegionMappingConfig.xml, <Region>.<key>. 00_core.sql seeds every key
-- of that file (30MIN_*, 30MINPD_*, 30MINPDV_PRICE, 5MIN_*, 5MINPD_* with PRICE/DEMAND/SUPPLY) and
-- TrendingEstimatedTradingPriceRRP<Region>, except the predispatch sensitivity cases 30MINPDS{n}_PRICE, whose
-- case numbers per region come from RegionPredispatchPriceSensitivitiesMappingConfig.xml: they are added here.
-- Values live in time_series_value (XValue = interval end, NEM time). The predispatch series that Predispatch
-- Convergence draws (30MINPDS{n}_PRICE, 30MINPDV_PRICE, TrendingEstimatedTradingPriceRRP<Region>) hold one
-- value per predispatch run, XValue = the run's time.
--
-- The MLF procedures (DataAccessManager.ReadData, parameters StartDate, EndDate, ConPointId[, Column]) return
-- XValue / YValue = the region's price of the connection point (connection_point, sql/05_loadprofiles.sql)
-- times the connection point's marginal loss factor in force on the date the interval starts. An interval
-- with no loss factor is left out.
-- Re-runnable: the table is created if missing, procedures replaced, catalogue rows upserted.

INSERT INTO data_type (DataTypeId, Description, Unit, IntervalMinutes, Format, SingleValueFormat)
SELECT CONCAT(c.RegionId, '.30MINPDS', c.CaseNumber, '_PRICE'), CONCAT(c.RegionId, ' predispatch price sensitivity case ', c.CaseNumber, ' by run'),
	'$/MWh', 30, '#,##0.00', 'dd/MM/yyyy HH:mm'
FROM (
	SELECT 'NSW1' AS RegionId, 1 AS CaseNumber UNION ALL SELECT 'NSW1', 5 UNION ALL SELECT 'NSW1', 6
	UNION ALL SELECT 'QLD1', 29 UNION ALL SELECT 'QLD1', 33 UNION ALL SELECT 'QLD1', 34
	UNION ALL SELECT 'SA1', 17 UNION ALL SELECT 'SA1', 19 UNION ALL SELECT 'SA1', 20
	UNION ALL SELECT 'TAS1', 38 UNION ALL SELECT 'TAS1', 40 UNION ALL SELECT 'TAS1', 41
	UNION ALL SELECT 'VIC1', 8 UNION ALL SELECT 'VIC1', 12 UNION ALL SELECT 'VIC1', 13
) c
ON DUPLICATE KEY UPDATE Description = VALUES(Description), Unit = VALUES(Unit), IntervalMinutes = VALUES(IntervalMinutes),
	Format = VALUES(Format), SingleValueFormat = VALUES(SingleValueFormat);

-- Marginal loss factor of a connection point, in force from EffectiveFrom to EffectiveTo (both dates included).
CREATE TABLE IF NOT EXISTS marginal_loss_factor (
	ConPointId VARCHAR(20) NOT NULL,
	EffectiveFrom DATE NOT NULL,
	EffectiveTo DATE NOT NULL,
	MLF DOUBLE NOT NULL,
	PRIMARY KEY (ConPointId, EffectiveFrom)
);

DELIMITER //

-- The series <region of the connection point>.<DataKey> from StartDate to EndDate (both included), times the MLF.
CREATE OR REPLACE PROCEDURE MLF_AdjustedSeries(IN DataKey VARCHAR(64), IN StartDate DATETIME, IN EndDate DATETIME,
	IN ConPointId VARCHAR(20), IN NewestFirst BOOLEAN)
BEGIN
	SELECT v.XValue, v.YValue * m.MLF AS YValue
	FROM connection_point cp
	JOIN time_series_value v ON v.DataTypeId = CONCAT(cp.RegionId, '.', DataKey)
	JOIN marginal_loss_factor m ON m.ConPointId = cp.ConPointId
		AND DATE(v.XValue - INTERVAL 30 MINUTE) BETWEEN m.EffectiveFrom AND m.EffectiveTo
	WHERE cp.ConPointId = ConPointId AND v.XValue BETWEEN StartDate AND EndDate
	ORDER BY CASE WHEN NewestFirst THEN v.XValue END DESC, v.XValue ASC;
END //

-- Trading price (30MIN_PRICE) x MLF, newest first (Analyser.Filter needs that order).
CREATE OR REPLACE PROCEDURE TSV_MLFAdjustedPrice(IN StartDate DATETIME, IN EndDate DATETIME, IN ConPointId VARCHAR(20))
BEGIN
	CALL MLF_AdjustedSeries('30MIN_PRICE', StartDate, EndDate, ConPointId, TRUE);
END //

-- Predispatch price (30MINPD_PRICE) x MLF, oldest first.
CREATE OR REPLACE PROCEDURE TSV_MLFAdjustedPredispatchPrice(IN StartDate DATETIME, IN EndDate DATETIME, IN ConPointId VARCHAR(20))
BEGIN
	CALL MLF_AdjustedSeries('30MINPD_PRICE', StartDate, EndDate, ConPointId, FALSE);
END //

-- Predispatch price of sensitivity case n x MLF, oldest first; Column 'RRPEEP<n>' names the case (series 30MINPDS<n>_PRICE).
CREATE OR REPLACE PROCEDURE TSV_MLFPredispatchPriceSensitivities(IN StartDate DATETIME, IN EndDate DATETIME, IN ConPointId VARCHAR(20),
	IN `Column` VARCHAR(20))
BEGIN
	CALL MLF_AdjustedSeries(CONCAT('30MINPDS', SUBSTRING(`Column`, 7), '_PRICE'), StartDate, EndDate, ConPointId, FALSE);
END //

DELIMITER ;
