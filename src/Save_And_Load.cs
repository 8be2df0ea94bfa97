/*
 * Plain data holders: GameSave carries experience and score counters with defaults, and DailyTime
 * holds a date down to the hour.
 */
using UnityEngine;

public class GameSave
{
    public int Exp = 0;

    public int ExpFull = 500;
    public int ExpFull_Min = 500;
    public int Prepare_Have = 0;
    public int Highest_Score = 0;

    public int Gotten_How = 0;

}

public class DailyTime
{
    public int Year;
    public int Month;
    public int Day;
    public int Hour;
}
