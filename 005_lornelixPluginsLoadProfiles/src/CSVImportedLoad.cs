/*
 * Reads comma-separated meter files into ADO.NET tables for load-profile import and passes a
 * finished profile on to storage. A generic reader turns every line of a plain CSV into a row of
 * string fields, and it rejects files whose header marks them as NEM12. Two NEM12 readers walk the
 * file line by line. A 200 record opens a channel, and each following 300 record adds one day of
 * interval readings. A Meta_Data table lists each channel, and a separate table per channel holds
 * timestamped values. Between lines, the readers carry the current channel's table name and a flag
 * that says whether 300 records are being kept.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;
using lornelix.Plugins;


namespace lornelix.Plugins.LoadProfiles
{
  public class CSVImportedLoad 
  {

      private DateTimeFormatInfo reverseDate = new DateTimeFormatInfo();
      /// <summary>
      /// Static and shared by all instances; the NEM12 readers pass it to ParseExact together with
      /// an explicit yyyyMMdd format.
      /// </summary>
      public static CultureInfo CI = new CultureInfo("en-US");
      /// <summary>
      /// Divided by the channel interval to give the number of readings in a 300 record, for
      /// example 1440 / 30 = 48.
      /// </summary>
      public const int MINUTES_IN_DAY = 1440;
     public CSVImportedLoad()
      {
        // Because CI is static, every construction changes the date pattern of the one shared
        // culture object rather than a per-instance copy.
        CI.DateTimeFormat.ShortDatePattern = "yyyyMMdd";
      }

      public static int saveLoadProfile(LoadProfileInput lpi)
      {
          // Returns whatever integer the data-access call returns; this class does not check or
          // interpret it.
          return pelriTroDataAccess.writeLoadProfile(lpi);
      }


      /// <summary>
      /// Returns an empty table when the file is missing, empty or marked as NEM12. Otherwise every
      /// line, including the first, becomes one row of string fields named "Field 0", "Field 1" and
      /// so on.
      /// </summary>
      public static DataTable readCSVFile(string Filename)
        {
            DataTable toReturn = new DataTable();
            char[] toSplit = { ',' };
            if (File.Exists(Filename))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(Filename))
                    {
                    string lineRead = sr.ReadLine();
                    if (lineRead == null)
                        return toReturn;
                    // Splits on every comma with no handling of quotes, so the field count is
                    // simply the comma count plus one.
                    string[] aLine= lineRead.Split(toSplit);
                    //Check the file for NEM12 Label
                    
                    
                    if(aLine.Length > 1 && aLine[1].ToUpper().Equals("NEM12"))
                    {
                        // Shows the message box from inside the reader, so callers only see an
                        // empty table and cannot tell this case from a missing file.
                        MessageBox.Show("The File you have entered appears to be in the NEM12 standard, please close the wizard and start the NEM 12 wizard");
                        return new DataTable();
                    }
                    // The first line sets the starting columns; a later line with more fields adds
                    // the columns it needs.
                    for (int i = 0; i < aLine.Length; i++)
                    {
                        DataColumn tempColumn = new DataColumn("Field " + i.ToString());
                        toReturn.Columns.Add(tempColumn);
                    }
                    // lineRead still holds the first line here, so the header line is also stored
                    // as a data row.
                    while (lineRead != null)
                    {
                    
                        aLine = lineRead.Split(toSplit);
                        for (int i = toReturn.Columns.Count; i < aLine.Length; i++)
                            toReturn.Columns.Add(new DataColumn("Field " + i.ToString()));
                        DataRow tempRow = toReturn.NewRow();
                    
                        // A line with fewer fields than the table has columns leaves the remaining
                        // cells of its row as DBNull.
                        for (int i = 0; i < aLine.Length; i++)
                        {
                            tempRow[i] = aLine[i];
                        }
                        toReturn.Rows.Add(tempRow);
                        lineRead = sr.ReadLine();
                    }
                    }
                }
                
                catch (Exception)
                {
                    // Rethrows with the original stack, so any read or parse error reaches the
                    // caller unchanged.
                    throw;
                }

            }
            return toReturn;
        }

      /// <summary>
      /// Returns null if the file is missing, empty, or its first line lacks NEM12 in the second
      /// field. Otherwise it returns a DataSet holding Meta_Data plus one Date/Value table for each
      /// 30-minute channel found.
      /// </summary>
      public static DataSet readNEM12CSVFile(string FileName)
      {
          DataSet nem12Data = new DataSet();

          DataTable metaData = new DataTable("Meta_Data");

          DataColumn TableName = new DataColumn("TableName");
          DataColumn NMIName = new DataColumn("NMIName");
          DataColumn Units = new DataColumn("Units");
          DataColumn Interval = new DataColumn("Interval");

          metaData.Columns.Add(TableName);
          metaData.Columns.Add(NMIName);
          metaData.Columns.Add(Units);
          metaData.Columns.Add(Interval);
          nem12Data.Tables.Add(metaData);

          char[] delimiters = { ',' };
          string tableName = null;


          if (File.Exists(FileName))
              try
              {

                  using (StreamReader sr = new StreamReader(FileName))
                  {
                  string lineRead = sr.ReadLine();
                  if (lineRead == null)
                      return null;
                  string[] splitText = lineRead.Split(delimiters);
                  // The length check keeps a one-field first line from throwing before the NEM12
                  // test.
                  if (splitText.Length < 2 || !splitText[1].ToUpper().Equals("NEM12"))
                  {
                      return null;
                  }
                  // Stays false until a 200 record with a 30-minute interval is seen, so any 300
                  // records before that are skipped.
                  bool keepReadings = false;
                  while (lineRead != null)
                  {
                      splitText = lineRead.Split(delimiters);
                      // Only 200 and 300 records are examined; all other record types, including
                      // the 100 header read again by this loop, fall through unchanged.
                      if (splitText[0].Equals("200"))
                      {
                          // A non-numeric interval field makes Convert.ToInt32 throw, and the
                          // catch below rethrows that error to the caller.
                          if (Convert.ToInt32(splitText[8]) == 30)
                          {
                              keepReadings = true;
                              bool exists = false;
                              // The key is NMI field + interval + units, for example "ABC" + "30"
                              // + "KWH" gives "ABC30KWH". A repeated 200 record for the same
                              // channel reuses its table instead of adding a new one.
                              tableName = splitText[4] + splitText[8] + splitText[7];
                              for (int j = 0; j < nem12Data.Tables.Count; j++)
                              {
                                  if (tableName.Equals(nem12Data.Tables[j].TableName))
                                      exists = true;
                              }
                              if (!exists)
                              {
                                  DataRow tempRow = nem12Data.Tables["Meta_Data"].NewRow();
                                  tempRow["TableName"] = tableName;
                                  tempRow["NMIName"] = splitText[4];
                                  tempRow["Units"] = splitText[7];
                                  tempRow["Interval"] = splitText[8];
                                  nem12Data.Tables["Meta_Data"].Rows.Add(tempRow);

                                  DataTable tempTable = new DataTable(tableName);
                                  DataColumn DateValue = new DataColumn("Date");
                                  DataColumn MeterValue = new DataColumn("Value");
                                  tempTable.Columns.Add(DateValue);
                                  tempTable.Columns.Add(MeterValue);
                                  nem12Data.Tables.Add(tempTable);
                              }
                          }
                          else
                          {
                              // Readings from a channel with any other interval are dropped until
                              // the next accepted 200 record.
                              keepReadings = false;
                          }
                      }
                      // The non-short-circuit & evaluates both sides, but the flag alone decides
                      // whether the day is kept.
                      if (splitText[0].Equals("300") & keepReadings)
                      {
                           DateTime tempDT = DateTime.ParseExact(splitText[1], "yyyyMMdd", CI);
                           // Takes the interval from the last Meta_Data row, which is always "30"
                           // because only 30-minute channels are added.
                           int interval = Convert.ToInt32(nem12Data.Tables["Meta_Data"].Rows[nem12Data.Tables["Meta_Data"].Rows.Count-1]["Interval"]);
                           
                           // For interval 30 the loop runs x = 2 to 49, reading 48 values from
                           // fields 2 to 49 of the 300 record.
                           for (int x = 2; x < (MINUTES_IN_DAY / Convert.ToInt32(nem12Data.Tables["Meta_Data"].Rows[nem12Data.Tables["Meta_Data"].Rows.Count - 1]["Interval"])) + 2; x++)
                          {
                              DataRow tempRow = nem12Data.Tables[tableName].NewRow();
                              // The timestamp advances before it is stored, so it marks the end of
                              // each interval: the first reading is stamped 00:30 and the 48th is
                              // stamped 00:00 on the next day.
                              tempDT = tempDT.AddMinutes(interval);
                              tempRow["Date"] = tempDT;
                              tempRow["Value"] = splitText[x];
                              nem12Data.Tables[tableName].Rows.Add(tempRow);
                          }
                      }

                      lineRead = sr.ReadLine();
                  }
                  }
              }

              catch (Exception)
              {
                  throw;
              }
          else
              return null;



          return nem12Data;
      }

      /// <summary>
      /// Works like the single-argument reader but skips the NEM12 header check, and it also keeps
      /// a channel only if its units match lpi.LoadDetails.UnitsUsed. It returns null only for a
      /// missing file; an empty file gives a DataSet holding just Meta_Data.
      /// </summary>
      public static DataSet readNEM12CSVFile(string FileName, LoadProfileInput lpi)
      {
          DataSet nem12Data = new DataSet();

          DataTable metaData = new DataTable("Meta_Data");

          DataColumn TableName = new DataColumn("TableName");
          DataColumn NMIName = new DataColumn("NMIName");
          DataColumn Units = new DataColumn("Units");
          DataColumn Interval = new DataColumn("Interval");

          metaData.Columns.Add(TableName);
          metaData.Columns.Add(NMIName);
          metaData.Columns.Add(Units);
          metaData.Columns.Add(Interval);
          nem12Data.Tables.Add(metaData);

          char[] delimiters = { ',' };
          string tableName = null;


          if (File.Exists(FileName))
              try
              {

                  using (StreamReader sr = new StreamReader(FileName))
                  {
                  string lineRead = sr.ReadLine();
                  
                  

                  bool keepReadings = false;
                  while (lineRead != null)
                  {
                      string[] splitText = lineRead.Split(delimiters);
                      if (splitText[0].Equals("200"))
                      {
                          // Units are uppercased only for the comparison; the table name and
                          // Meta_Data row keep the units exactly as they appear in the file.
                          if (Convert.ToInt32(splitText[8]) == 30 && sameUnits(lpi.LoadDetails.UnitsUsed, splitText[7].ToUpper()))
                          {
                              keepReadings = true;
                              bool exists = false;
                              tableName = splitText[4] + splitText[8] + splitText[7];
                              for (int j = 0; j < nem12Data.Tables.Count; j++)
                              {
                                  if (tableName.Equals(nem12Data.Tables[j].TableName))
                                      exists = true;
                              }
                              if(!exists)
                              {
                                  DataRow tempRow = nem12Data.Tables["Meta_Data"].NewRow();
                                  tempRow["TableName"] = tableName;
                                  tempRow["NMIName"] = splitText[4];
                                  tempRow["Units"] = splitText[7];
                                  tempRow["Interval"] = splitText[8];
                                  nem12Data.Tables["Meta_Data"].Rows.Add(tempRow);

                                  DataTable tempTable = new DataTable(tableName);
                                  DataColumn DateValue = new DataColumn("Date");
                                  DataColumn MeterValue = new DataColumn("Value");
                                  tempTable.Columns.Add(DateValue);
                                  tempTable.Columns.Add(MeterValue);
                                  nem12Data.Tables.Add(tempTable);
                              }
                          }
                          else
                          {
                              // A mismatch on either interval or units stops collection, so 300
                              // records for that channel are ignored.
                              keepReadings = false;
                          }

                      }


                      if (splitText[0].Equals("300") & keepReadings)
                      {
                           DateTime tempDT = DateTime.ParseExact(splitText[1], "yyyyMMdd", CI);
                           int interval = Convert.ToInt32(nem12Data.Tables["Meta_Data"].Rows[nem12Data.Tables["Meta_Data"].Rows.Count-1]["Interval"]);
                           
                           for (int x = 2; x < (MINUTES_IN_DAY / Convert.ToInt32(nem12Data.Tables["Meta_Data"].Rows[nem12Data.Tables["Meta_Data"].Rows.Count - 1]["Interval"])) + 2; x++)
                          {
                              DataRow tempRow = nem12Data.Tables[tableName].NewRow();
                              tempDT = tempDT.AddMinutes(interval);
                              tempRow["Date"] = tempDT;
                              tempRow["Value"] = splitText[x];
                              nem12Data.Tables[tableName].Rows.Add(tempRow);
                          }
                      }

                      lineRead = sr.ReadLine();
                  }
                  }
              }

              catch (Exception)
              {
                  throw;
              }
          else
              return null;



          return nem12Data;
      }


      /// <summary>
      /// Maps unit codes 1 to 4 onto KWH, KW, MWH and MW. Any other code matches nothing, so no
      /// channel is kept. The caller uppercases the file's units first, which makes "kwh" match
      /// code 1.
      /// </summary>
      private static bool sameUnits(int UnitNeeded, string csvFileUnit)
      {
          if ((UnitNeeded == 1 && csvFileUnit.Equals("KWH")) || 
              (UnitNeeded == 2 && csvFileUnit.Equals("KW")) ||
              (UnitNeeded == 3 && csvFileUnit.Equals("MWH")) ||
              (UnitNeeded == 4 && csvFileUnit.Equals("MW")))
              return true;

          return false;
      }
  }
}
