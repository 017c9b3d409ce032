-- myLoads (005): the stored loads, their base/peak and interval readings, and the connection points
-- the load screens list. Re-runnable: the load tables are dropped and created again.
--
-- Command sets (DataAccessManager naming rule): UpdateData(table, "Insert_X") calls Insert_X for each
-- Added row (one parameter per column, named as the column); DeleteData("Insert_X", p) calls
-- Insert_X_Delete with p (Original_<column>).
--
-- Load_Type: 1 Simple, 2 CSVImport, 3 ExternalDB (LoadDetailsInput.TypeOfLoads).
-- Inside a routine a parameter named like a column shadows it, so columns are qualified by an alias.

-- Connection points: shared with the market data procedures, so kept when present (rows added once).
CREATE TABLE IF NOT EXISTS connection_point (
  ConPointId  VARCHAR(20) NOT NULL PRIMARY KEY,
  RegionId    VARCHAR(20) NOT NULL,
  Description VARCHAR(100) NULL,
  KEY ix_connection_point_region (RegionId)
);

INSERT IGNORE INTO connection_point (ConPointId, RegionId, Description) VALUES
  ('NREF1',  'NSW1',   'NSW regional reference node'),
  ('NSYD1',  'NSW1',   'Sydney West 132 kV'),
  ('NNEW1',  'NSW1',   'Newcastle 132 kV'),
  ('QREF1',  'QLD1',   'Queensland regional reference node'),
  ('QBNE1',  'QLD1',   'Brisbane South 110 kV'),
  ('QTSV1',  'QLD1',   'Townsville 132 kV'),
  ('VREF1',  'VIC1',   'Victoria regional reference node'),
  ('VMEL1',  'VIC1',   'Melbourne Metro 66 kV'),
  ('VGEE1',  'VIC1',   'Geelong 66 kV'),
  ('SAREF1', 'SA1',    'South Australia regional reference node'),
  ('SADL1',  'SA1',    'Adelaide North 66 kV'),
  ('SPTA1',  'SA1',    'Port Augusta 132 kV'),
  ('TREF1',  'TAS1',   'Tasmania regional reference node'),
  ('THOB1',  'TAS1',   'Hobart 110 kV'),
  ('SNREF1', 'SNOWY1', 'Snowy regional reference node'),
  ('SNTU1',  'SNOWY1', 'Tumut 330 kV');

DROP TABLE IF EXISTS CSV_Imported_Data_Loads;
DROP TABLE IF EXISTS User_Defined_Loads;
DROP TABLE IF EXISTS Load_Details;

CREATE TABLE Load_Details (
  Load_Name       VARCHAR(50) NOT NULL PRIMARY KEY,
  Load_Region     VARCHAR(20) NOT NULL,
  Load_Substation VARCHAR(20) NOT NULL,
  Load_Type       INT NOT NULL,
  Units_Used      INT NOT NULL,
  Load_NMI        VARCHAR(50) NULL,
  -- a load with interval readings (a CSV load) is a "feed"
  isFeed          INT AS (IF(Load_Type = 2, 1, 0)) VIRTUAL
);

-- Base and peak (MW) of a Simple load.
CREATE TABLE User_Defined_Loads (
  Load_Name VARCHAR(50) NOT NULL PRIMARY KEY,
  Load_Base DOUBLE NOT NULL,
  Load_Peak DOUBLE NOT NULL,
  CONSTRAINT fk_user_defined_load FOREIGN KEY (Load_Name) REFERENCES Load_Details (Load_Name) ON DELETE CASCADE
);

-- Interval readings of a CSV load, in the load's own unit (Units_Used), stamped at the interval end.
CREATE TABLE CSV_Imported_Data_Loads (
  Load_Name   VARCHAR(50) NOT NULL,
  `Timestamp` DATETIME NOT NULL,
  Load_Value  DOUBLE NOT NULL,
  HH          TINYINT NOT NULL,
  PRIMARY KEY (Load_Name, `Timestamp`),
  CONSTRAINT fk_csv_imported_load FOREIGN KEY (Load_Name) REFERENCES Load_Details (Load_Name) ON DELETE CASCADE
);

DELIMITER //

CREATE OR REPLACE PROCEDURE Connection_Point_Info(IN Region VARCHAR(20))
BEGIN
  SELECT cp.ConPointId, cp.Description FROM connection_point cp WHERE cp.RegionId = Region ORDER BY cp.ConPointId;
END //

CREATE OR REPLACE PROCEDURE Get_Load_Details()
BEGIN
  SELECT l.Load_Name, l.Load_Region, l.Load_Substation, l.Load_Type, l.Units_Used, l.Load_NMI, l.isFeed
  FROM Load_Details l ORDER BY l.Load_Name;
END //

CREATE OR REPLACE PROCEDURE Get_Simple_Loads()
BEGIN
  SELECT l.Load_Name, l.Load_Region, l.Load_Substation, l.Load_Type, l.Units_Used, l.Load_NMI, l.isFeed
  FROM Load_Details l WHERE l.Load_Type = 1 ORDER BY l.Load_Name;
END //

CREATE OR REPLACE PROCEDURE Get_Specific_Load_Detail(IN Load_Name VARCHAR(100))
BEGIN
  SELECT l.Load_Name, l.Load_Region, l.Load_Substation, l.Load_Type, l.Units_Used, l.Load_NMI, l.isFeed
  FROM Load_Details l WHERE l.Load_Name = Load_Name;
END //

CREATE OR REPLACE PROCEDURE Get_User_Defined_Loads()
BEGIN
  SELECT u.Load_Name, u.Load_Base, u.Load_Peak FROM User_Defined_Loads u ORDER BY u.Load_Name;
END //

CREATE OR REPLACE PROCEDURE Get_Specific_User_Defined_Details(IN Load_Name VARCHAR(100))
BEGIN
  SELECT u.Load_Name, u.Load_Base, u.Load_Peak FROM User_Defined_Loads u WHERE u.Load_Name = Load_Name;
END //

-- All readings of a load, unscaled (LoadData columns XValue, YValue).
CREATE OR REPLACE PROCEDURE Get_Specific_CSVImport(IN Load_Name VARCHAR(100))
BEGIN
  SELECT c.`Timestamp` AS XValue, c.Load_Value AS YValue
  FROM CSV_Imported_Data_Loads c WHERE c.Load_Name = Load_Name ORDER BY c.`Timestamp`;
END //

-- Readings in [StartDate, EndDate], value * Number / Number2, newest first.
CREATE OR REPLACE PROCEDURE Get_CSV_Values(IN Load_Name VARCHAR(100), IN StartDate DATETIME, IN EndDate DATETIME,
                                           IN Number DOUBLE, IN Number2 DOUBLE)
BEGIN
  SELECT c.`Timestamp` AS XValue, c.Load_Value * Number / Number2 AS YValue
  FROM CSV_Imported_Data_Loads c
  WHERE c.Load_Name = Load_Name AND c.`Timestamp` BETWEEN StartDate AND EndDate
  ORDER BY c.`Timestamp` DESC;
END //

-- As Get_CSV_Values, oldest first.
CREATE OR REPLACE PROCEDURE Get_CSV_ValuesASC(IN Load_Name VARCHAR(100), IN StartDate DATETIME, IN EndDate DATETIME,
                                              IN Number DOUBLE, IN Number2 DOUBLE)
BEGIN
  SELECT c.`Timestamp` AS XValue, c.Load_Value * Number / Number2 AS YValue
  FROM CSV_Imported_Data_Loads c
  WHERE c.Load_Name = Load_Name AND c.`Timestamp` BETWEEN StartDate AND EndDate
  ORDER BY c.`Timestamp` ASC;
END //

-- Latest / earliest reading time; no row when the load has no readings.
CREATE OR REPLACE PROCEDURE Get_CSV_Max_Timestamp(IN Load_Name VARCHAR(100))
BEGIN
  SELECT MAX(c.`Timestamp`) AS MaxTimestamp FROM CSV_Imported_Data_Loads c
  WHERE c.Load_Name = Load_Name HAVING MAX(c.`Timestamp`) IS NOT NULL;
END //

CREATE OR REPLACE PROCEDURE Get_CSV_Min_Timestamp(IN Load_Name VARCHAR(100))
BEGIN
  SELECT MIN(c.`Timestamp`) AS MinTimestamp FROM CSV_Imported_Data_Loads c
  WHERE c.Load_Name = Load_Name HAVING MIN(c.`Timestamp`) IS NOT NULL;
END //

CREATE OR REPLACE PROCEDURE Insert_Load_Details(IN Load_Name VARCHAR(100), IN Load_Region VARCHAR(20),
                                                IN Load_Substation VARCHAR(20), IN Load_Type INT,
                                                IN Units_Used INT, IN Load_NMI VARCHAR(50))
BEGIN
  INSERT INTO Load_Details (Load_Name, Load_Region, Load_Substation, Load_Type, Units_Used, Load_NMI)
  VALUES (Load_Name, Load_Region, Load_Substation, Load_Type, Units_Used, Load_NMI);
END //

-- Deletes the load; its base/peak row and readings go with it (ON DELETE CASCADE).
CREATE OR REPLACE PROCEDURE Insert_Load_Details_Delete(IN Original_Load_Name VARCHAR(100))
BEGIN
  DELETE FROM Load_Details WHERE Load_Name = Original_Load_Name;
END //

CREATE OR REPLACE PROCEDURE Insert_User_Defined_Details(IN Load_Name VARCHAR(100), IN Load_Base DOUBLE, IN Load_Peak DOUBLE)
BEGIN
  INSERT INTO User_Defined_Loads (Load_Name, Load_Base, Load_Peak) VALUES (Load_Name, Load_Base, Load_Peak);
END //

CREATE OR REPLACE PROCEDURE Insert_User_Defined_Details_Delete(IN Original_Load_Name VARCHAR(100))
BEGIN
  DELETE FROM User_Defined_Loads WHERE Load_Name = Original_Load_Name;
END //

CREATE OR REPLACE PROCEDURE Insert_CSV_Data(IN Load_Name VARCHAR(100), IN `Timestamp` DATETIME, IN Load_Value DOUBLE, IN HH INT)
BEGIN
  INSERT INTO CSV_Imported_Data_Loads (Load_Name, `Timestamp`, Load_Value, HH) VALUES (Load_Name, `Timestamp`, Load_Value, HH);
END //

-- Deletes a load's readings between the two times, inclusive; callers pass the bounds in either order.
CREATE OR REPLACE PROCEDURE Insert_CSV_Data_Delete(IN Original_Load_Name VARCHAR(100), IN Original_Timestamp DATETIME,
                                                   IN OriginalLaterTimestamp DATETIME)
BEGIN
  DELETE FROM CSV_Imported_Data_Loads
  WHERE Load_Name = Original_Load_Name
    AND `Timestamp` BETWEEN LEAST(Original_Timestamp, OriginalLaterTimestamp) AND GREATEST(Original_Timestamp, OriginalLaterTimestamp);
END //

DELIMITER ;
