/*
 * Picks which ad network serves the next request for one placement, from networks stored at
 * matching indices of three parallel lists: name, show count and priority. SetAd fills the lists,
 * and SortAds may reorder them. GetAd compares a rotation counter, kept between calls, against
 * running totals of the show counts. getNextAd gives the network to try after a named one fails.
 * IsFrequencyToShow separately decides whether the placement fires at all on a given call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AdPlacement {
    private int TimesShown;
    private int TotalAds;
    private bool random;
    public string name = "Main Menu";

    public int frequency;
    private int currentFrequency;

    private List<string> Ads = new List<string>();
    private List<int> Priority = new List<int>();
    private List<int> ShowTimes = new List<int>();
	
	public AdPlacement() {
       
	}
	
    /// <summary>
    /// The entry goes at the same index in all three lists, and showTimes lengthens the rotation. A
    /// single positive priority makes every later GetAd call pick at random.
    /// </summary>
    public void SetAd(string ad, int showTimes, int priority) {
        Ads.Add(ad);
        Priority.Add(priority);
        ShowTimes.Add(showTimes);
        TotalAds += showTimes;
        if (priority > 0) {
            random = true;
        }
    }
    
    /// <summary>
    /// Reorders the three parallel lists by ascending priority. The entries' indices are sorted, so
    /// each network keeps its own showtimes and equal priorities keep their order.
    /// </summary>
    public void SortAds() {
        List<int> SortedPriority = new List<int>();
        List<string> SortedAds = new List<string>();
        List<int> SortedShowTimes = new List<int>();
        foreach (int i in Enumerable.Range(0, Ads.Count).OrderBy(i => Priority[i])) {
            SortedPriority.Add(Priority[i]);
            SortedAds.Add(Ads[i]);
            SortedShowTimes.Add(ShowTimes[i]);
        }
        Ads = SortedAds;
        Priority = SortedPriority;
        ShowTimes = SortedShowTimes;
    }

    /// <summary>
    /// Example with show counts [2,1]: the running totals are 2 and 3. TimesShown 0 and 1 pick
    /// index 0, and TimesShown 2 picks index 1. The counter then resets to 0, because TotalAds is
    /// 3. With exactly one entry, that entry is returned and the counter is left alone.
    /// </summary>
    public string GetAd() {
       
		if (Priority.Count == 1){
			return Ads[0];
		}
		
		// The value 999 means no slot was found. The loop then ran out without TimesShown falling
		// under a running total, and the default network name is kept.
		int adIndex = 999;
			
		int totalIndex = 0;
        for (int i = 0; i < Priority.Count; i++) {
            totalIndex += ShowTimes[i];
			MonoBehaviour.print ("Show Times: " + ShowTimes[i]);
            if (TimesShown < totalIndex) {
                adIndex = i;
                break;
            }
        }

        // If every show count is zero, an empty string is returned, except for a placement named
        // "video".
        if (totalIndex == 0 && name != "video") {
            return string.Empty;
        }

        TimesShown++;

        string ad = "admob";
        
        if (name == "video") {
            ad = "chartboost";
        }        
        
        if (adIndex != 999) {
            ad = Ads[adIndex];
        }

        // A random pick replaces the rotation's choice, but the counter still advances above.
        if (random) {
            ad = Ads[Random.Range(0, Ads.Count)];
        }

        if (TimesShown >= TotalAds) {
            TimesShown = 0;
        }

        return ad;
    }

    /// <summary>
    /// If the ad is not in the list, IndexOf returns -1 and the first entry comes back. After the
    /// last entry it falls back to "chartboost" for the "video" placement and "admob" for any
    /// other.
    /// </summary>
    public string getNextAd(string ad) {
        int index = Ads.IndexOf(ad);
		
		if (index+1 < Ads.Count) {
			return Ads[index+1];
		}
		if (name == "video"){
			return "chartboost";
		}
		return "admob";
    }

    public int Count {
        get { return Ads.Count; }
    }

    /// <summary>
    /// A frequency of 0 passes every call. A frequency of 3 passes on every third call: the counter
    /// goes 1, 2, 3 and then resets.
    /// </summary>
    public bool IsFrequencyToShow() {
        if (frequency == 0) {
            return true;
        }
        currentFrequency++;
        if (currentFrequency >= frequency) {
            currentFrequency = 0;
            return true;
        }
        return false;
    }
}
