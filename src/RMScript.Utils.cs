/*
 * Holds the helpers Main calls. GetTerrain fills the terrain and animal fields from terrainList
 * and animalList, and GenerateNuggets scatters a count of nuggets set by map size. UtilsGT_PreInit
 * turns the playerLevel variable into a tier index. UtilsGT_Init then queues trigger effects that
 * hand that tier to the quest and set nugget hit points and damage from it. PreInit must run
 * first, since Init reads the index it computes, and a flag guards each so repeated calls do
 * nothing.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    // Set by GetTerrain from the picked terrain set and its region's animals.
    private string baseMix;
    private string forestType;
    private string waterType;
    private string huntableType;
    private string predatorType;
    private string dangerousType;
    private int suggestedPredatorNum;
    private int suggestedDangerousTypeNum;

    // Quest targets by area name: constraints for objects placed there, and whether they go to its centre.
    private Dictionary<string, List<Constraint>> mQuestTargetConstraints = new Dictionary<string, List<Constraint>>();
    private Dictionary<string, bool> mQuestTargetPlaceAtCenter = new Dictionary<string, bool>();

    /// <summary>
    /// Stays 0 until UtilsGT_PreInit computes it.
    /// </summary>
    private int _gtPlayerTierIndex = 0;

    /// <summary>
    /// A later call for the same area name overwrites the earlier value.
    /// </summary>
    private void SetQuestTargetPlaceAtCenter(string areaName, bool value)
    {
        mQuestTargetPlaceAtCenter[areaName] = value;
    }

    private void GetTerrain(string name)
    {
        // The built-in entries are added only on the first call.
        if (!isTerrainPickerInitalized)
        {
            // The built-in set; entries the host put there first stay as they are.
            terrainList.TryAdd("Greek Inland", new TerrainData
            {
                Region = TerrainPickerRegionType.Greek,
                BaseMix = "greek_grass",
                ForestType = "Greek Forest",
                WaterType = "Greek Lake"
            });
            animalList.TryAdd(TerrainPickerRegionType.Greek, new AnimalCollective
            {
                HuntableType = "Deer",
                PredatorType = "Wolf",
                DangerousType = "Boar",
                SuggestedPredatorNum = 3,
                SuggestedDangerousTypeNum = 2
            });
            isTerrainPickerInitalized = true;
        }

        // An unknown name throws KeyNotFoundException. The same happens at the animal lookup below
        // if the region has no entry.
        selectedData = terrainList[name];
        region = selectedData.Region.ToString();
        baseMix = selectedData.BaseMix;
        forestType = selectedData.ForestType;
        waterType = selectedData.WaterType;

        AnimalCollective animals = animalList[selectedData.Region];
        huntableType = animals.HuntableType;
        predatorType = animals.PredatorType;
        dangerousType = animals.DangerousType;
        suggestedPredatorNum = animals.SuggestedPredatorNum;
        suggestedDangerousTypeNum = animals.SuggestedDangerousTypeNum;
    }

    private string NuggetProto()
    {
        // The result follows areNuggetsLegendary at the moment of the call. GenerateNuggets sets
        // that flag, while UtilsGT_Init calls this earlier in Main.
        return areNuggetsLegendary ? "NuggetLegendary" : "Nugget";
    }

    private void GenerateNuggets(string mapSize, Class playerClass, Class questTargetClass, Class cliffClass, bool legendary)
    {
        areNuggetsLegendary = legendary;

        // 10 nuggets on Standard or any unrecognised size, 5 on Small and 20 on Large, matched
        // ignoring case.
        int numNuggets = 10;
        if (String.Compare(mapSize, "Small", true) == 0)
        {
            numNuggets = 5;
        }
        else if (String.Compare(mapSize, "Large", true) == 0)
        {
            numNuggets = 20;
        }

        Constraint nuggetVsPlayer = new ClassDistanceConstraint("nugget vs player", playerClass, 40f);
        Constraint nuggetVsQuestTarget = new ClassDistanceConstraint("nugget vs quest target", questTargetClass, 20f);
        Constraint nuggetVsCliff = new ClassDistanceConstraint("nugget vs cliff", cliffClass, 10f);

        for (int i = 0; i < numNuggets; i++)
        {
            // m_NextNuggetIndex keeps the definition names unique across calls.
            ObjectDef nugget = new ObjectDef("nugget" + m_NextNuggetIndex);
            m_NextNuggetIndex++;
            nugget.AddItem(NuggetProto(), 1, 0.0f);
            nugget.SetMinDistance(0.0f);
            nugget.SetMaxDistance(XFractionToMeters(0.5f));
            nugget.AddConstraint(nuggetVsPlayer);
            nugget.AddConstraint(nuggetVsQuestTarget);
            nugget.AddConstraint(nuggetVsCliff);
            nugget.PlaceAtLoc(0, 0.5f, 0.5f, 1);
        }
    }

    // Works out the guardian tier from the player's level.
    private void UtilsGT_PreInit()
    {
        // Runs once. Later calls return at once and leave the tier index unchanged.
        if (_gtPreInitComplete)
        {
            return;
        }
        _gtPreInitComplete = true;

        int level;
        // A missing or non-integer playerLevel falls back to the starting level of 20.
        if (!int.TryParse(VariableGet("playerLevel", ""), out level))
        {
            level = _gtStartingPlayerLevel;
        }
        level = Math.Min(Math.Max(level, _gtStartingPlayerLevel), _gtMaxPlayerLevel);
        // The outer Min caps the index at the last array entry, 4, so it always selects a valid
        // entry in all three nugget arrays.
        _gtPlayerTierIndex = Math.Min((level - _gtStartingPlayerLevel) / _gtLevelsPerTier, _gtNuggetHp.Length - 1);
    }

    // Hands the tier to the quest and scales the nugget to it.
    private void UtilsGT_Init()
    {
        if (_gtInitComplete)
        {
            return;
        }
        _gtInitComplete = true;

        // The quest variable is set first, followed by one Modify ProtoUnit effect each for hit
        // points, melee damage and ranged damage, all for player 0.
        TriggerEffect_QuestVarSet(_gtPlayerTier, _gtPlayerTierIndex);
        TriggerEffect_ModifyProtounit(0, NuggetProto(), ModifyProtoUnitFields.HIT_POINTS, _gtNuggetHp[_gtPlayerTierIndex]);
        TriggerEffect_ModifyProtounit(0, NuggetProto(), ModifyProtoUnitFields.MELEE_DAMAGE, _gtNuggetMeleeDps[_gtPlayerTierIndex]);
        TriggerEffect_ModifyProtounit(0, NuggetProto(), ModifyProtoUnitFields.RANGED_DAMAGE, _gtNuggetRangedDps[_gtPlayerTierIndex]);
    }
}
