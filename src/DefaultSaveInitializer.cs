/*
 * Writes a starting save state, then opens scene "B01". On Start it reads the ES2 settings from
 * the _00_EasySave component on the same object, marks the two starting weapons in PlayerPrefs,
 * and saves through ES2 the default protagonist stats, upgrade levels, costs and per-level
 * amounts, weapon ownership and progress counters under tagged keys. Each listed key is
 * overwritten without checking, so running it again resets those keys.
 */
using UnityEngine;

	[System.Serializable]
public class DefaultSaveInitializer : MonoBehaviour
{
    ES2Settings settings;
    public virtual void Start()
    {
        // The settings must be read before any ES2.Save call, and a missing _00_EasySave component
        // throws here before anything is written.
        settings = transform.GetComponent<_00_EasySave>().settings;
        PlayerPrefs.SetInt("Weapon" + "TA_01", 1);
        PlayerPrefs.SetInt("Weapon" + "TB_01", 1);
        // Writes MissionSuccess1 through MissionSuccess6, since the bound 7 is exclusive.
        for (var a = 1; a < 7; a++) ES2.Save(0, "Protagonist.js?tag=MissionSuccess" + a, settings);
        ES2.Save(0, "Protagonist.js?tag=AllKill", settings);
        ES2.Save(1, "Protagonist.js?tag=HighestLadder", settings);
        ES2.Save(1, "Protagonist.js?tag=HighestLadderMAX", settings);
        ES2.Save(0, "Points.js?tag=Earn", settings);
        ES2.Save(100, "Protagonist.js?tag=Money", settings);
        ES2.Save(140f, "Protagonist.js?tag=HP", settings);
        ES2.Save(10f, "Protagonist.js?tag=HpReTime", settings);
        ES2.Save(5f, "Protagonist.js?tag=Speed", settings);
        ES2.Save(2.6f, "Protagonist.js?tag=Rollnu", settings);
        ES2.Save(3f, "Protagonist.js?tag=RollCoolingtime", settings);
        ES2.Save(0.25f, "Protagonist.js?tag=RollTime", settings);
        ES2.Save("TA_01", "Protagonist.js?tag=Knife", settings);
        ES2.Save("TB_01", "Protagonist.js?tag=Gun", settings);
        // Each starting weapon gets a _Get flag of 1 and _Str and _Mag of 0, under keys built from
        // the same ids saved as Knife and Gun.
        ES2.Save(1, "Protagonist.js?tag=Weapon" + "TA_01" + "_Get", settings);
        ES2.Save(0, "Protagonist.js?tag=Weapon" + "TA_01" + "_Str", settings);
        ES2.Save(0, "Protagonist.js?tag=Weapon" + "TA_01" + "_Mag", settings);
        ES2.Save(1, "Protagonist.js?tag=Weapon" + "TB_01" + "_Get", settings);
        ES2.Save(0, "Protagonist.js?tag=Weapon" + "TB_01" + "_Str", settings);
        ES2.Save(0, "Protagonist.js?tag=Weapon" + "TB_01" + "_Mag", settings);
        ES2.Save(0, "Protagonist.js?tag=HP" + "_StrOK", settings);
        ES2.Save(0, "Protagonist.js?tag=HpReTime" + "_StrOK", settings);
        ES2.Save(0, "Protagonist.js?tag=Speed" + "_StrOK", settings);
        ES2.Save(0, "Protagonist.js?tag=Rollnu" + "_StrOK", settings);
        ES2.Save(0, "Protagonist.js?tag=RollCoolingtime" + "_StrOK", settings);
        // The _Str, _Money and _Num tables use the same five stat names as the _StrOK counters
        // above.
        ES2.Save(20, "Strengthening.js?tag=HP" + "_Str", settings);
        ES2.Save(10, "Strengthening.js?tag=HpReTime" + "_Str", settings);
        ES2.Save(10, "Strengthening.js?tag=Speed" + "_Str", settings);
        ES2.Save(12, "Strengthening.js?tag=Rollnu" + "_Str", settings);
        ES2.Save(12, "Strengthening.js?tag=RollCoolingtime" + "_Str", settings);
        ES2.Save(400, "Strengthening.js?tag=HP" + "_Money", settings);
        ES2.Save(600, "Strengthening.js?tag=HpReTime" + "_Money", settings);
        ES2.Save(600, "Strengthening.js?tag=Speed" + "_Money", settings);
        ES2.Save(1100, "Strengthening.js?tag=Rollnu" + "_Money", settings);
        ES2.Save(600, "Strengthening.js?tag=RollCoolingtime" + "_Money", settings);
        ES2.Save(20f, "Strengthening.js?tag=HP" + "_Num", settings);
        // _Num holds a signed amount per level: the HpReTime and RollCoolingtime entries are
        // negative, the other three positive.
        ES2.Save(-0.5f, "Strengthening.js?tag=HpReTime" + "_Num", settings);
        ES2.Save(0.5f, "Strengthening.js?tag=Speed" + "_Num", settings);
        ES2.Save(0.2f, "Strengthening.js?tag=Rollnu" + "_Num", settings);
        ES2.Save(-0.2f, "Strengthening.js?tag=RollCoolingtime" + "_Num", settings);
        // Clears Achievement1 through Achievement5 inclusive.
        for (var a = 1; a <= 5; a++) PlayerPrefs.SetInt("Achievement" + a, 0);
        ES2.Save("true", "Online.js?tag=OnlineCheck", settings);
        PlayerPrefs.SetInt("Full-Advertising", 10);
        PlayerPrefs.SetInt("OnlineCheck", 1);

        // The scene loads last, so every value above is written before it opens.
        Application.LoadLevel("B01");
    }
}
