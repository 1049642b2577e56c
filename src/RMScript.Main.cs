/*
 * Builds one random map in a fixed sequence inside Main. It reads mapSize to pick a tile budget
 * and a multiplier, sizes the map and loads the terrain set. It then places the players, four
 * quest areas and the host's external objects, and scatters lakes, forests, mines, hunting areas,
 * predators, dangerous animals, berries, fish and finally nuggets. The multiplier (1, 2 or 4)
 * scales many of these counts. Classes and constraints are created once near the top of Main and
 * shared by every later placement step. The TriggerEffect_ wrappers each queue one named trigger
 * effect with its parameters.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    /// <summary>
    /// Public so the host can fill them before Main runs. GetTerrain adds its built-in entries with
    /// TryAdd, so keys already present here are kept as they are.
    /// </summary>
    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    #region RM variables

    private Class playerGroupingClass = new Class("player Grouping");

    private string m_PopupTextResourceBonus = "{61954}";

    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };

    private int[,] m_TechData_Age = new int[,] {
        { 0, 1, 2 },
        { 110, 111, 112 },
        { 773, 774, 775 },
        { 830, 831, 832 },
        { 1917, 1918, 1919 },
        { 1483, 1418, 1419 },
        { 1573, 1574, 1575 },
        { 2365, 2366, 2367 }
    };

    private int[,] m_TechData_ChampionAge = new int[,] {
        { 0, 1498, 1179 },
        { 110, 111, 112 },
        { 1777, 1499, 1181 },
        { 1757, 1500, 1180 },
        { 1917, 1992, 1993 },
        { 1483, 1501, 1505 },
        { 1744, 1646, 1648 },
        { 2365, 2467, 2468 }
    };

    private int[,] m_TechData_DummyAge = new int[,] {
        { -1, -1, -1 },
        { 442, 443, 444 },
        { -1, -1, -1 },
        { -1, -1, -1 },
        { -1, -1, -1 },
        { 1484, -1, -1 },
        { -1, -1, -1 },
        { -1, -1, -1 }
    };

    private int _gtCurrentTrackingIndex = 1001;
    /// <summary>
    /// UtilsGT_PreInit clamps the player level to 20..40 and divides its distance above 20 by this,
    /// giving tiers 0..4. For example, level 27 gives (27-20)/5 = 1, level 40 gives 4, and level 10
    /// clamps to 20 and gives 0.
    /// </summary>
    private readonly int _gtLevelsPerTier = 5;
    private readonly int _gtMaxPlayerLevel = 40;
    /// <summary>
    /// These three arrays are indexed by the tier index, one entry per tier. Tier 1, for example,
    /// selects 180 hit points, 0.18 melee and 0.15 ranged.
    /// </summary>
    private readonly float[] _gtNuggetHp = { 150f, 180f, 225f, 450f, 700f };
    private readonly float[] _gtNuggetMeleeDps = { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    private readonly float[] _gtNuggetRangedDps = { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    /// <summary>
    /// Name of the quest variable that UtilsGT_Init sets to the tier index.
    /// </summary>
    private readonly string _gtPlayerTier = "GT_PlayerTier";
    private readonly int _gtStartingPlayerLevel = 20;

    /// <summary>
    /// Must be a key in terrainList when Main calls GetTerrain. The built-in set supplies this
    /// name.
    /// </summary>
    private string m_DefaultTerrain = "Greek Inland";
    private string m_MapSize = "Standard";
    private string m_MapType = "grass";

    /// <summary>
    /// These are the Standard values. Main copies the S or L pair over them for Small or Large
    /// maps.
    /// </summary>
    private int m_PlayerTiles = 22000;
    private int m_PlayerTilesS = 14000;
    private int m_PlayerTilesL = 34000;
    private int m_MapSizeMultiplier = 2;
    private int m_MapSizeMultiplierS = 1;
    private int m_MapSizeMultiplierL = 4;

    #endregion RM variables

    /// <summary>
    /// Each wrapper below calls AddTriggerEffect with the effect's name and then sets its
    /// parameters by name. Parameter names are literal strings, so a misspelling compiles without
    /// complaint.
    /// </summary>
    public void TriggerEffect_AICreateDefendPlan(int armyPlayerID, int armyID, string strPlanName, string strPos,
        float engageRange, int evaluationFrequency, float gatherDist)
    {
        AddTriggerEffect("AI Create Defend Plan");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("PlanName", strPlanName, false);
        SetTriggerEffectParam("Area", strPos, false);
        SetTriggerEffectParamFloat("EngageRange", engageRange, false);
        SetTriggerEffectParamInt("EvaluationFrequency", evaluationFrequency, false);
        SetTriggerEffectParamFloat("GatherDistance", gatherDist, false);
    }

    public void TriggerEffect_QuestVarEcho(string strQuestVar)
    {
        AddTriggerEffect("Quest Var Echo");
        SetTriggerEffectParam("QVName", strQuestVar, false);
    }

    public void TriggerEffect_QuestVarModify(string strQuestVar, string strOp, int val)
    {
        AddTriggerEffect("Quest Var Modify");
        SetTriggerEffectParam("QVName", strQuestVar, false);
        SetTriggerEffectParam("Oper", strOp, false);
        SetTriggerEffectParamInt("Value", val, false);
    }

    public void TriggerEffect_QuestVarSet(string strQuestVar, int val)
    {
        AddTriggerEffect("Quest Var Set");
        SetTriggerEffectParam("QVName", strQuestVar, false);
        SetTriggerEffectParamInt("Value", val, false);
    }

    public void TriggerEffect_QuestObjectiveFail(int questID, string strObjectiveName)
    {
        AddTriggerEffect("Quest Objective : Fail");
        SetTriggerEffectParamInt("QuestID", questID, false);
        SetTriggerEffectParam("ObjectiveName", strObjectiveName, false);
    }

    public void TriggerEffect_QuestObjectiveComplete(int questID, string strObjectiveName)
    {
        AddTriggerEffect("Quest Objective : Complete");
        SetTriggerEffectParamInt("QuestID", questID, false);
        SetTriggerEffectParam("ObjectiveName", strObjectiveName, false);
    }

    public void TriggerEffect_ForbidAndDisableUnit(int playerID, string strUnit)
    {
        AddTriggerEffect("Forbid and Disable Unit");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ProtoUnit", strUnit, false);
    }

    public void TriggerEffect_ModifyUnit()
    {
    }

    /// <summary>
    /// UtilsGT_Init uses this overload, so the nugget stats it sets go out with "Absolute"
    /// relativity.
    /// </summary>
    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta)
    {
        // absolute is default relativity, can restate but is not necessary
        TriggerEffect_ModifyProtounit(playerID, strUnit, field, delta, "Absolute");
    }

    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta,
        string strRelativity)
    {
        AddTriggerEffect("Modify ProtoUnit");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ProtoUnit", strUnit, false);
        // The field goes out as the enum's integer value.
        SetTriggerEffectParamInt("Field", (int)field, false);
        SetTriggerEffectParamFloat("Delta", delta, false);
        SetTriggerEffectParam("Relativity", strRelativity, false);
    }

    public void TriggerEffect_UnforbidAndEnableUnit(int playerID, string strUnit)
    {
        AddTriggerEffect("Unforbid and Enable Unit");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ProtoUnit", strUnit, false);
    }

    public void TriggerEffect_SetPlayerDefeated(int playerID)
    {
        AddTriggerEffect("Set Player Defeated");
        SetTriggerEffectParamInt("Player", playerID, false);
    }

    public void TriggerEffect_PlayerDestroyAllUnits(int playerID)
    {
        AddTriggerEffect("Player Destroy All Units");
        SetTriggerEffectParamInt("Player", playerID, false);
    }

    public void TriggerEffect_PlayerDestroyAllBuildings(int playerID)
    {
        AddTriggerEffect("Player Destroy All Buildings");
        SetTriggerEffectParamInt("Player", playerID, false);
    }

    public void TriggerEffect_FlareMinimap(int playerID, float duration, string strPos, string strFlashBool)
    {
        AddTriggerEffect("Flare Minimap");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParamFloat("Duration", duration, false);
        SetTriggerEffectParam("Position", strPos, false);
        SetTriggerEffectParam("Flash", strFlashBool, false);
    }

    public void TriggerEffect_FlashUI(string strName, int flashLimit, float colorR, float colorG, float colorB)
    {
        AddTriggerEffect("Flash UI");
        SetTriggerEffectParam("Name", strName, false);
        SetTriggerEffectParamInt("FlashLimit", flashLimit, false);
        SetTriggerEffectParamFloat("ColorR", colorR, false);
        SetTriggerEffectParamFloat("ColorG", colorG, false);
        SetTriggerEffectParamFloat("ColorB", colorB, false);
    }

    public void TriggerEffect_CounterAddTimer(string strName, int startTime, int endTime, string strMsg, int eventID)
    {
        AddTriggerEffect("Counter:Add Timer");
        SetTriggerEffectParam("Name", strName, false);
        SetTriggerEffectParamInt("Start", startTime, false);
        SetTriggerEffectParamInt("Stop", endTime, false);
        SetTriggerEffectParam("Msg", strMsg, false);
        SetTriggerEffectParamInt("Event", eventID, false);
    }

    public void TriggerEffect_SetLighting(string setName, float fadeTime)
    {
        AddTriggerEffect("Set Lighting");
        SetTriggerEffectParam("SetName", setName, false);
        SetTriggerEffectParamFloat("FadeTime", fadeTime, false);
    }

    public void TriggerEffect_ArmyBuildBuilding(int armyPlayerID, int armyID, string strUnit, string strPos)
    {
        AddTriggerEffect("Army Build Building");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("ProtoUnit", strUnit, false);
        SetTriggerEffectParam("DstPoint", strPos, false);
    }

    public void TriggerEffect_ArmyFlash(int armyPlayerID, int armyID, float duration)
    {
        AddTriggerEffect("Army Flash");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParamFloat("Duration", duration, false);
    }

    public void TriggerEffect_ArmyConvert(int armyPlayerID, int armyID, int playerIDConvert)
    {
        AddTriggerEffect("Army Convert");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParamInt("PlayerID", playerIDConvert, false);
    }

    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove)
    {
        AddTriggerEffect("Army Move");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("DstPoint", strDestPos, false);
        SetTriggerEffectParam("AttackMove", strBoolAttackMove, false);
    }

    /// <summary>
    /// Same as the overload above, plus an EventID parameter.
    /// </summary>
    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove,
        int eventID)
    {
        AddTriggerEffect("Army Move");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("DstPoint", strDestPos, false);
        SetTriggerEffectParam("AttackMove", strBoolAttackMove, false);
        SetTriggerEffectParamInt("EventID", eventID, false);
    }

    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count,
        string strBoolClear)
    {
        // Forwards a heading of 0.
        TriggerEffect_ArmyDeploy(armyPlayerID, armyID, strUnit, strPos, count, 0, strBoolClear);
    }

    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count,
        int heading, string strBoolClear)
    {
        AddTriggerEffect("Army Deploy");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("ProtoName", strUnit, false);
        SetTriggerEffectParam("Location", strPos, false);
        SetTriggerEffectParamInt("Count", count, false);
        SetTriggerEffectParamInt("Heading", heading, false);
        SetTriggerEffectParam("Clear", strBoolClear, false);
    }

    public void TriggerEffect_ArmySetStance(int armyPlayerID, int armyID, string stanceStr)
    {
        AddTriggerEffect("Army Set Stance");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID, false);
        SetTriggerEffectParam("Stance", stanceStr, false);
    }

    public void TriggerEffect_Diplomacy(int player1ID, string strStatus, int player2ID)
    {
        AddTriggerEffect("Diplomacy");
        SetTriggerEffectParamInt("Player1", player1ID, false);
        SetTriggerEffectParam("Status", strStatus, false);
        SetTriggerEffectParamInt("Player2", player2ID, false);
    }

    public void TriggerEffect_DiplomacyOneWay(int player1ID, string strStatus, int player2ID)
    {
        AddTriggerEffect("Diplomacy One Way");
        SetTriggerEffectParamInt("Player1", player1ID, false);
        SetTriggerEffectParam("Status", strStatus, false);
        SetTriggerEffectParamInt("Player2", player2ID, false);
    }

    public void TriggerEffect_GrantResources(int playerID, string strResource, int amount)
    {
        AddTriggerEffect("Grant Resources");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ResName", strResource, false);
        SetTriggerEffectParamInt("Amount", amount, false);
    }

    public void TriggerEffect_RevealerCreate(int playerID, string strRevealerName, string strPos, float distLOS,
        string strBoolBlackmapOnly)
    {
        AddTriggerEffect("Revealer : Create");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("RevealerName", strRevealerName, false);
        SetTriggerEffectParam("RevealerLoc", strPos, false);
        // The line of sight is passed as a float, unlike the string-typed BlackmapOnly flag.
        SetTriggerEffectParamFloat("RevealerLOS", distLOS,
            false);
        SetTriggerEffectParam("BlackmapOnly", strBoolBlackmapOnly, false);
    }

    public void TriggerEffect_RevealerSetActiveState(string strRevealerName, string strBool)
    {
        AddTriggerEffect("Revealer : Set Active State");
        SetTriggerEffectParam("RevealerName", strRevealerName, false);
        SetTriggerEffectParam("ActiveState", strBool, false);
    }

    public void TriggerEffect_AIFunc(int playerID, string strFuncName, int parameter)
    {
        AddTriggerEffect("AI Func");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("FnName", strFuncName, false);
        SetTriggerEffectParamInt("Parameter", parameter, false);
    }

    public void TriggerEffect_UnitCreateMulti(int playerID, string strUnit, string strPos, int count, int heading)
    {
        AddTriggerEffect("Unit Create Multi");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ProtoName", strUnit, false);
        SetTriggerEffectParam("Location", strPos, false);
        SetTriggerEffectParamInt("Count", count, false);
        SetTriggerEffectParamInt("Heading", heading, false);
    }

    public void TriggerEffect_UnitCreate(int playerID, string strUnit, string strPos)
    {
        AddTriggerEffect("Unit Create");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParam("ProtoName", strUnit, false);
        SetTriggerEffectParam("Location", strPos, false);
    }

    public void TriggerEffect_SetTechStatus(int playerID, int techID, int statusToSet)
    {
        AddTriggerEffect("Set Tech Status");
        SetTriggerEffectParamInt("PlayerID", playerID, false);
        SetTriggerEffectParamInt("TechID", techID, false);
        SetTriggerEffectParamInt("Status", statusToSet, false);
    }

    public void TriggerEffect_FireEvent(int triggerID)
    {
        AddTriggerEffect("Fire Event");
        SetTriggerEffectParamInt("EventID", triggerID, false);
    }

    public void TriggerEffect_RenderFogBlackMap(string boolShowFog, string boolShowBlackMap)
    {
        AddTriggerEffect("Render Fog/Black Map");
        SetTriggerEffectParam("Fog", boolShowFog, false);
        SetTriggerEffectParam("Black", boolShowBlackMap, false);
    }

    public void TriggerEffect_PlaySoundSet(string strSetName)
    {
        AddTriggerEffect("Play SoundSet");
        SetTriggerEffectParam("SetName", strSetName, false);
    }

    public void TriggerEffect_AttachEffect(int unitID, string filename)
    {
        AddTriggerEffect("Attach Effect");
        SetTriggerEffectParamUnit("SrcObject", unitID, false);
        SetTriggerEffectParam("Filename", filename, false);
    }

    /// <summary>
    /// UtilsGT_PreInit runs first because it reads the playerLevel variable before any map work
    /// starts.
    /// </summary>
    public override void Main()
    {
        // Utils
        UtilsGT_PreInit();

        SetStatusText("", 0.01f);
        m_MapSize = VariableGet("mapSize", m_MapSize);
        // Matching ignores case. Any value other than Small or Large keeps the Standard values of
        // 22000 tiles and multiplier 2.
        if (String.Compare(m_MapSize, "Small", true) == 0)
        {
            m_PlayerTiles = m_PlayerTilesS;
            m_MapSizeMultiplier = m_MapSizeMultiplierS;
        }
        else if (String.Compare(m_MapSize, "Large", true) == 0)
        {
            m_PlayerTiles = m_PlayerTilesL;
            m_MapSizeMultiplier = m_MapSizeMultiplierL;
        }

        // The side length in meters is twice the square root of the tile budget, truncated to an
        // integer. Standard gives 2*148.32 = 296, Small gives 2*118.32 = 236 and Large gives
        // 2*184.39 = 368.
        int s = (int)(2 * Math.Sqrt(m_PlayerTiles));

        Info("Map size=" + s + "m x " + s + "m");
        // GetTerrain, just after this, fills baseMix, forestType, waterType, region and the animal
        // fields. It has to precede the land mix, the constraints on animal types and every
        // placement that uses these fields.
        SetMapSize(s, s);

        // Set up default terrain for visual fidelity over large distances
        GetTerrain(m_DefaultTerrain);

        // Set up elevation
        SetMapElevationParameters(ElevationType.ELEVATION_RM, 0.02f, 7, 0.5f, 8.0f);

        // Set up player land
        InitializeAsLandWithMix(baseMix, 5.0f, 0);

        SetMapType(m_MapType);

        SetStatusText("", 0.1f);

        // Declare classes
        Class playerClass = new Class("player");
        // Setup landform converters    
        Class playerLandformClassCliff = new Class("classCliff");

        var forestClass = new Class("forest");
        var lakeClass = new Class("lake");
        var questTargetClass = new Class("questTargets");

        // Declare constraints
        Constraint avoidAll = new ClassDistanceConstraint("avoid all", Class.All, 2f);
        // The water and land constraints differ only in the boolean and the distance passed with
        // "Land".
        Constraint avoidWater = new TerrainDistanceConstraint("avoid water", "Land", false, 5f);
        Constraint landConstraint = new TerrainDistanceConstraint("land constraint", "Land", true, 3f);
        Constraint avoidForest = new ClassDistanceConstraint("avoid forest", forestClass, 2f);
        Constraint avoidPlayer = new ClassDistanceConstraint("keep away from the player", playerClass, 10f);
        Constraint avoidPlayerFar = new ClassDistanceConstraint("keep away from the player far", playerClass, 50f);
        Constraint avoidPlayerMedium = new ClassDistanceConstraint("keep away from the player medium", playerClass, 25f);
        Constraint avoidResource = new TypeDistanceConstraint("forest", "resource", 4f);
        Constraint forestVsForest = new ClassDistanceConstraint("forest vs forest", forestClass, 15f);
        Constraint lakeVsLake = new ClassDistanceConstraint("lake vs lake", lakeClass, 40f);
        Constraint smallAvoidForest = new ClassDistanceConstraint("small avoid forest", forestClass, 5f);
        Constraint goldVsGold = new TypeDistanceConstraint("gold vs gold", "MineGold", 60f);
        Constraint stoneVsStone = new TypeDistanceConstraint("stone vs stone", "MineStone", 60f);
        // huntableType, predatorType and dangerousType are already set by GetTerrain when these
        // constraints are built.
        Constraint deerVsDeer = new TypeDistanceConstraint("deer vs deer", huntableType, 25f);
        Constraint deerVsGold = new TypeDistanceConstraint("deer vs gold", "gold", 5f);
        deerVsGold.SetBufferDistance(10f);
        Constraint deerVsStone = new TypeDistanceConstraint("deer vs stone", "stone", 5f);
        deerVsStone.SetBufferDistance(10f);
        Constraint deerVsTree = new TypeDistanceConstraint("deer vs tree", "tree", 6f);
        deerVsTree.SetBufferDistance(10f);
        Constraint berryVsBerry = new TypeDistanceConstraint("berry vs berry", "BerryBush", 40f);
        Constraint berryVsForest = new ClassDistanceConstraint("berry vs forest", forestClass, 5f);
        Constraint predatorVsPredator = new TypeDistanceConstraint("predator vs predator", predatorType, 70f);
        Constraint predatorVsForest = new ClassDistanceConstraint("predator vs forest", forestClass, 2f);
        Constraint dangerousVsDangerous = new TypeDistanceConstraint("dangerous vs dangerous", dangerousType, 60f);
        Constraint dangerousVsForest = new ClassDistanceConstraint("dangerous vs forest", forestClass, 2f);
        Constraint fishVsFish = new TypeDistanceConstraint("fish vs fish", "Resource_Fish", 15f);
        Constraint fishNearShore = new TerrainMaxDistanceConstraint("fish Near Shore", "Land", true, 6f);
        // qt keeps lakes, forests, mines, hunting areas, dangerous animals and berries 15 away
        // from the quest target class. Only predators use the 30-unit qtFar.
        Constraint qt = new ClassDistanceConstraint("quest target constraint", questTargetClass, 15f);
        Constraint qtFar = new ClassDistanceConstraint("quest target constraint far", questTargetClass, 30f);

        SetStatusText("", 0.3f);

        // Set up player starting locations
        SetPlacementTeam(0);
        // Players are placed and their areas built here so that later constraints on playerClass,
        // such as berries' avoidPlayerFar and the nugget constraint, have something to measure
        // against.
        SetPlacementSection(0.58f, 0.67f);
        PlacePlayersCircular(0.39f, 0.39f, 0.0f);
        CreatePlayerAreas(playerClass, 100, false);


        SetStatusText("", 0.4f);

        // Create areas for quest targets

        Area questAreaA = new Area("Quest_Area_A");
        // Each quest area is 400 tiles with full coherence. Their locations as map fractions are
        // (0.75,0.75), (0.25,0.75), the centre and (0.75,0.25).
        questAreaA.SetQuest(true);
        questAreaA.SetSize(AreaTilesToFraction(400), AreaTilesToFraction(400));
        questAreaA.SetLocation(0.75f, 0.75f);
        questAreaA.SetCoherence(1.0f);
        questAreaA.Build();

        Area questAreaB = new Area("Quest_Area_B");
        questAreaB.SetQuest(true);
        questAreaB.SetSize(AreaTilesToFraction(400), AreaTilesToFraction(400));
        questAreaB.SetLocation(0.25f, 0.75f);
        questAreaB.SetCoherence(1.0f);
        questAreaB.Build();

        Area questAreaC = new Area("Quest_Area_C");
        questAreaC.SetQuest(true);
        questAreaC.SetSize(AreaTilesToFraction(400), AreaTilesToFraction(400));
        questAreaC.SetLocation(0.5f, 0.5f);
        questAreaC.SetCoherence(1.0f);
        questAreaC.Build();

        Area questAreaD = new Area("Quest_Area_D");
        questAreaD.SetQuest(true);
        questAreaD.SetSize(AreaTilesToFraction(400), AreaTilesToFraction(400));
        questAreaD.SetLocation(0.75f, 0.25f);
        questAreaD.SetCoherence(1.0f);
        questAreaD.Build();

        // Passing questTargetClass gives the qt, qtFar and nugget constraints, all built on that
        // class, something to keep later features away from. It runs after the four quest areas
        // are built.
        PlaceExternalObjects(questTargetClass, 0f);

        // Utils
        UtilsGT_Init();


        SetStatusText("", 0.5f);

        // 6 lakes per multiplier unit: 6 on Small, 12 on Standard and 24 on Large. Build results
        // are not checked here, so lakes that fail to fit are simply missing.
        int numSmallLake = 6 * m_MapSizeMultiplier;

        for (int i = 0; i < numSmallLake; i++)
        {
            Area smallLakes = new Area("small lake" + i);
            smallLakes.SetSize(AreaTilesToFraction(200), AreaTilesToFraction(300));
            smallLakes.AddToClass(lakeClass);
            smallLakes.SetWaterType(waterType);
            smallLakes.SetBaseHeight(4f);
            smallLakes.AddConstraint(avoidAll);
            smallLakes.AddConstraint(lakeVsLake);
            smallLakes.AddConstraint(qt);
            smallLakes.SetCoherence(0.5f);
            smallLakes.SetSmoothDistance(5);
            smallLakes.SetWarnFailure(false);
            smallLakes.Build();
        }

        // Forests
        int numForest = 30 * m_MapSizeMultiplier;
        // Counts failures in a row. Five consecutive failed builds end the loop, and any success
        // resets the count to 0. For example, on Standard's 60 attempts, a run of five failures
        // starting at attempt 41 stops the loop there.
        m_FailCount = 0;

        for (int i = 0; i < numForest; i++)
        {
            Area forests = new Area("forest" + i);
            forests.SetWarnFailure(false); // Leaving this in to show how to limit warnings     

            forests.SetSize(AreaTilesToFraction(100), AreaTilesToFraction(300));

            forests.SetForestType(forestType);
            forests.SetForestDensity(1.0f);
            forests.SetForestClumpiness(0.0f);
            forests.SetForestUnderbrush(0.0f);
            forests.SetCoherence(0.5f);
            forests.SetSmoothDistance(10);
            forests.AddToClass(forestClass);
            forests.AddConstraint(avoidAll);
            forests.AddConstraint(forestVsForest);
            forests.AddConstraint(qt);
            if (!forests.Build())
            {
                m_FailCount++;
                if (m_FailCount >= 5)
                {
                    break;
                }
            }
            else
            {
                m_FailCount = 0;
            }
        }

        // Starts midmap stuff now
        SetStatusText("", 0.7f);


        // Mines
        int numGoldMine = 5 * m_MapSizeMultiplier;

        // 5 gold mines per multiplier unit, 10 on Standard, are placed from the map centre out to
        // XFractionToMeters(0.5). goldVsGold keeps them 60 apart, and qt keeps them off quest
        // targets.
        ObjectDef goldMine = new ObjectDef("GoldMine");
        goldMine.AddItem("MineGold", 1, 0.0f);
        goldMine.SetMinDistance(0.0f);
        goldMine.SetMaxDistance(XFractionToMeters(0.5f));
        goldMine.AddConstraint(avoidAll);
        goldMine.AddConstraint(avoidForest);
        goldMine.AddConstraint(avoidWater);
        goldMine.AddConstraint(goldVsGold);
        goldMine.AddConstraint(qt);
        goldMine.PlaceAtLoc(0, 0.5f, 0.5f, numGoldMine);

        int numStoneMine = 5 * m_MapSizeMultiplier;

        ObjectDef stoneMine = new ObjectDef("StoneMine");
        stoneMine.AddItem("MineStone", 1, 0.0f);
        stoneMine.SetMinDistance(0.0f);
        stoneMine.SetMaxDistance(XFractionToMeters(0.5f));
        stoneMine.AddConstraint(avoidAll);
        stoneMine.AddConstraint(avoidForest);
        stoneMine.AddConstraint(avoidWater);
        stoneMine.AddConstraint(stoneVsStone);
        stoneMine.AddConstraint(qt);
        stoneMine.PlaceAtLoc(0, 0.5f, 0.5f, numStoneMine);

        // Deer
        SetStatusText("", 0.8f);

        // One size is drawn once and shared by every hunting area in the loop below.
        int huntingZonesize = RandInt(6, 8);

        // The loop starts at 1, so it runs 8*multiplier - 1 times: 7 on Small, 15 on Standard and
        // 31 on Large.
        for (int i = 1; i < (8 * m_MapSizeMultiplier); i++)
        {
            // region is the terrain region's enum name, set by GetTerrain.
            GenericHuntingArea deerRun = new GenericHuntingArea(region, huntableType, huntingZonesize);
            deerRun.MainArea.AddConstraint(qt);
            deerRun.MainArea.AddConstraint(avoidForest);
            deerRun.MainArea.AddConstraint(avoidWater);
            deerRun.MainArea.AddConstraint(deerVsDeer);
            deerRun.MainArea.AddConstraint(deerVsGold);
            deerRun.MainArea.AddConstraint(deerVsStone);
            deerRun.MainArea.AddConstraint(deerVsTree);
            deerRun.Place();
        }

        // Starting animals (Predator)
        SetStatusText("", 0.83f);
        int numPredators = -1; // made this a variable so we can limit them early in the map


        ObjectDef predators = new ObjectDef("predator");
        // With the built-in Greek set, suggestedPredatorNum is 3, so each group holds 1 to 3
        // predators as RandInt draws.
        numPredators = RandInt(1, suggestedPredatorNum); // allow a slight variation away from the suggested amount

        predators.AddItem(predatorType, numPredators, 4f);
        predators.SetMinDistance(0f);
        predators.SetMaxDistance(XFractionToMeters(0.5f));
        predators.AddConstraint(avoidAll);
        predators.AddConstraint(avoidForest);
        predators.AddConstraint(avoidWater);
        predators.AddConstraint(predatorVsPredator);
        predators.AddConstraint(predatorVsForest);
        predators.AddConstraint(qtFar);
        // 2*multiplier placements, each of numPredators animals, so Standard places 4 groups.
        predators.PlaceAtLoc(0, 0.5f, 0.5f, 2 * m_MapSizeMultiplier); // moved to LOC method because there is a single player starting location

        // Starting animals (Dangerous)
        SetStatusText("", 0.86f);

        ObjectDef dangerous = new ObjectDef("dangerous");
        // Each placement holds suggestedDangerousTypeNum animals, which is 2 with the built-in
        // Greek set.
        dangerous.AddItem(dangerousType, suggestedDangerousTypeNum, 4f);
        dangerous.SetMinDistance(0f);
        dangerous.SetMaxDistance(XFractionToMeters(0.5f));
        dangerous.AddConstraint(avoidAll);
        dangerous.AddConstraint(avoidWater);
        dangerous.AddConstraint(dangerousVsDangerous);
        dangerous.AddConstraint(dangerousVsForest);
        dangerous.AddConstraint(qt);
        // Have to loop this placement to get the total count of animals properly, currently doesn't support pre-placed, nor multitiles (they block other critters)
        for (int i = 1; i < (3 * m_MapSizeMultiplier); i++)
        {
            // The loop runs 3*multiplier - 1 times, one placement each: 2 on Small, 5 on Standard
            // and 11 on Large.
            dangerous.PlaceAtLoc(0, 0.5f, 0.5f, 1);
        }

        SetStatusText("", 0.89f);

        // Berries
        int numBerryBush = -1; // made this a variable so we can limit them early in the map

        ObjectDef berryBush = new ObjectDef("BerryBush");
        // 3 placements per multiplier unit, each with the AddItem count of 4 bushes, so Standard
        // makes 6 placements.
        numBerryBush = 3 * m_MapSizeMultiplier;
        berryBush.AddItem("BerryBush", 4, 3.0f);
        berryBush.SetMinDistance(0.0f);
        berryBush.SetMaxDistance(XFractionToMeters(0.5f));
        berryBush.AddConstraint(avoidAll);
        berryBush.AddConstraint(berryVsBerry);
        berryBush.AddConstraint(berryVsForest);
        // Keeps berries 50 from the player class, unlike the other resources placed here.
        berryBush.AddConstraint(avoidPlayerFar);
        berryBush.AddConstraint(qt);
        berryBush.PlaceAtLoc(0, 0.5f, 0.5f, numBerryBush); // moved to LOC method because there is a single player starting location

        // Shore fish
        SetStatusText("", 0.92f);

        ObjectDef shoreFish = new ObjectDef("shoreFish");
        shoreFish.AddItem("Resource_Fish", 1, 0.0f);
        shoreFish.SetMinDistance(0.0f);
        shoreFish.SetMaxDistance(XFractionToMeters(0.5f));
        shoreFish.AddConstraint(fishVsFish);
        shoreFish.AddConstraint(fishNearShore);
        shoreFish.AddConstraint(landConstraint);
        // 6 fish per multiplier unit. fishNearShore and landConstraint are both applied, so a fish
        // must satisfy each of them.
        shoreFish.PlaceAtLoc(0, 0.5f, 0.5f, 6 * m_MapSizeMultiplier); // moved to LOC method because there is a single player starting location


        // Nuggets 
        SetStatusText("", 0.98f);
        // mapSize is passed so that the nugget count follows the same Small/Large choice.
        // legendary false makes NuggetProto return "Nugget".
        GenerateNuggets(m_MapSize, playerClass, questTargetClass, playerLandformClassCliff, false);
    }
}
