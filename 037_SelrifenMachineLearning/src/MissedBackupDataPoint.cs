using Microsoft.ML.Data;

/// <summary>
/// Row layout for missed-backup training; LoadColumn indexes fix the column order a text loader
/// reads, so reordering properties shifts which column feeds which field.
/// </summary>
public class MissedBackupDataPoint
{
    [LoadColumn(0)]
    public float BackupDay { get; set; }        // Expected 0-6 for days of the week, 7-12 for days of the month

    [LoadColumn(1)]
    public bool BackupHappened { get; set; }    // Target variable (binary classification)

    [LoadColumn(2)]
    public float DayOfWeek { get; set; }        // day of week 1 to 7

    [LoadColumn(3)]
    public float DayOfMonth { get; set; }       // day of month 1 to 31

    [LoadColumn(4)]
    public float WeekOfYear { get; set; }       // week number in a year, 1 to 54

    [LoadColumn(5)]
    public float MonthOfYear { get; set; }      // month number in a year, 1 to 12

    [LoadColumn(6)]
    public float IsWeekend { get; set; }        // If weekend 1, if not 0

    [LoadColumn(7)]
    public float DayOfYear { get; set; }        // day of the year

    /// <summary>
    /// Defaults to -1 so a row that never sets its level is told apart from levels 1 and 2.
    /// </summary>
    [LoadColumn(8)]
    public float Level { get; set; } = -1;      // Level of backup 1 for day of week and 2 for day of month

    /// <summary>
    /// Defaults to 1, so rows count equally unless a caller raises the weight.
    /// </summary>
    [LoadColumn(9)]
    public float Weight { get; set; } = 1;      // weight of the data point, greater weights make the model learn better on that datapoint
}
