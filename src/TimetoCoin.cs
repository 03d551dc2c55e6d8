/*
 * Counts fixed intervals of real time since a timestamp that is kept in PlayerPrefs as six
 * integers, so elapsed intervals carry over between sessions. The constructor loads the timestamp,
 * or saves the current time if none is stored. Checkout consumes all the whole intervals passed so
 * far. Update returns the countdown to the next interval and signals MoneyManager when it is
 * reached.
 */
using System;
using UnityEngine;

public class TimetoCoin
{
    private DateTime timedata;
    private readonly TimeSpan IntervalTime;
	
	private readonly string Key;
    private readonly GameObject MoneyManager;
	
    public TimetoCoin(GameObject iMoneyManager, string iKey, TimeSpan iIntervalTime)
    {
		MoneyManager = iMoneyManager;
		Key = iKey;
        IntervalTime = iIntervalTime;
		
		// True only when nothing is stored under Key.
		if (IsNullDate(Key))
		{
			CreateTimeDate(Key);
		}else{
			timedata = getTimeData();
		}
		
    }
	
	private void CreateTimeDate(string Key)
	{
		timedata = DateTime.Now;
		SetSysTimeArray(timedata);	
	}
	
	
    public bool IsNullDate(string Key)
    {
		int[] DataArray = PlayerPrefsX.GetIntArray(Key);
		
		if (DataArray.Length == 0)
		{
			return true;
		}
		return false;
    }
	
	
	public int[] getSysTimeArray(DateTime time)
	{
		return new int[] { time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second };
	}
	
	public DateTime getTimeData()
	{
		int[] DataArray = PlayerPrefsX.GetIntArray(Key);

		// Only whole seconds are stored, so milliseconds are lost when the time is reloaded.
		return new DateTime(DataArray[0],DataArray[1],DataArray[2],DataArray[3],DataArray[4],DataArray[5]);
	}

	
	public void SetSysTimeArray(DateTime time)
	{
		int[] resultArray = new int[] { timedata.Year, timedata.Month, timedata.Day, timedata.Hour, timedata.Minute, timedata.Second };
		PlayerPrefsX.SetIntArray(Key, resultArray);
	}
	
	
    public int Checkout()
    {
        TimeSpan spendTime = DateTime.Now - timedata;
				
		int intervalCount;
		// A zero-second interval yields no intervals instead of dividing by zero.
		if( (int)IntervalTime.TotalSeconds == 0){
			intervalCount = 0;
		}else{
			intervalCount = (int)spendTime.TotalSeconds / (int)IntervalTime.TotalSeconds;
		}

		if (intervalCount > 0)
		{
			// Advances by whole intervals only and keeps the remainder. For example, 750 s elapsed
			// with a 300 s interval returns 2 and moves timedata 600 s forward, leaving 150 s
			// toward the next interval.
			timedata += new TimeSpan(0, 0, (int)IntervalTime.TotalSeconds * intervalCount);
            SaveTime();
		}		
		else if (intervalCount < 0)
		{
		}
		
		// The count is negative when the clock reads earlier than the timestamp, and then nothing
		// is changed or saved.
		return intervalCount;
    }
	
	
    public TimeSpan Update()
    {
      TimeSpan diff  = IntervalTime - (DateTime.Now - timedata);
	
	  if (diff <= TimeSpan.Zero)
      {
		MoneyManager.SendMessage("OnAddMoney", SendMessageOptions.DontRequireReceiver);
		// Moves forward one interval without saving; SaveTime or Checkout persists it.
		timedata += IntervalTime;
      }
	
      // The extra second rounds the display up, so 0.4 s left shows 00:01 rather than 00:00.
      return diff + TimeSpan.FromSeconds(1);
    }
	
	public void SaveTime()
	{
		SetSysTimeArray(timedata);
	}
	
    public static string TimetoString(TimeSpan timeSpan)
    {
      string result = "";
	
      // Only the minutes and seconds parts are used, so hours are dropped: 1 h 5 min 3 s gives
      // 05:03.
      if (timeSpan.Minutes < 10)
      {
       result = "0" + timeSpan.Minutes.ToString();
      }else{
       result = timeSpan.Minutes.ToString();
      }

      result += ":";
   
       if (timeSpan.Seconds < 10)
       {
        result += "0" + timeSpan.Seconds.ToString();  
       } else {
        result +=  timeSpan.Seconds.ToString();
       }
      return result;
    }
	
	
    private enum FORMAT
    {
        YEAR, MONTH, DAY, HOUR, MINUTE, SECOUND
    }
}
