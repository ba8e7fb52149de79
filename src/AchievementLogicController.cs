/*
 * Tracks completion percentages for a fixed list of achievements, where each Achies value's
 * position matches an entry in sa. updateAchievement turns a progress/goal pair into a percentage,
 * sets dirty when a stored value changes, and reports the call that completes an achievement.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementLogicController : MonoBehaviour
{
    /// <summary>
    /// Each value's integer is used as the index into sa, so reordering or inserting values changes
    /// which entry gets updated.
    /// </summary>
    public enum Achies
    {
        TreNumeriUnMatch,//0
        CinqueNumeriUnMatch,//1
        DieciNumeriUnMatch,//2
        QuindiciNumeriUnMatch,//3
        TrentaNumeriUnMatch,//4
        TreNumeriDiFila,//5
        CinqueNumeriDiFila,//6
        DieciNumeriDiFila,//7
        QuindiciNumeriDiFila,//8
        TrentaNumeriDiFila,//9
        UnaPartitavinta,//10
        DieciPartiteVinte,//11
        CinquantaPartiteVinte,//12
        CentoPartiteVinte,//13
        MillePartiteVinte,//14
        UnaPartitaPersa,//15
        DieciPartitePerse,//16
        CinquantaPartitePerse,//17
        CentoPartitePerse,//18
        MillePartitePerse,//19
        CombinazioneDueNumeri,//20
        CombinazioneCinqueNumeri,//21
        CombinazioneDieciNumeri,//22
        CombinazioneDodiciNumeri,//23
        SfidaUnAmicoFacebook,//24
        SfidaCinqueAmiciFacebook,//25
        SfidaDieciAmiciFacebook,//26
        SfidaVentiAmiciFacebook,//27
        InviatUnAmicoAGiocare,//28
        InvitaCinqueAmiciAGiocare,//29
        InvitaDieciAmiciAGiocare,//30
        InvitaVentiAmiciAGiocare,//31
        SfidaUnAmico,//32
        SfidaCinqueAmici,//33
        SfidaDieciAmici,//34
        SfidaVentiAmici//35
    }

    public List<SingleAchievement> sa;
    public List<int> totals;
    public bool dirty = false;

    public bool updateAchievement(Achies achi, int progress, int goal)
    {
        try
        {
            if (GlobalManager.instance.loginModality == LoginModality.Offline) { return false; }

            if (sa == null) { return false; }
            // A completed entry is frozen, so later calls return false and true is reported at
            // most once per entry.
            if (sa[(int)achi].perc >= 100) { return false; }

            int p = sa[(int)achi].perc;
            // The percentage is truncated to an integer: progress 3 of goal 10 gives 30, and
            // progress above the goal gives more than 100.
            sa[(int)achi].perc = (int)(((float)progress / (float)goal) * 100);

            if (p != sa[(int)achi].perc)
            {
                dirty = true;
            }

            if (sa[(int)achi].perc >= 100)
            {
                return true;
            }
            else { return false; }
        }
        catch (System.Exception) { return false; }
    }
}
