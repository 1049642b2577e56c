/*
 * Each test makes its calls on a new RMScript and compares the whole MapLog, in order, with the
 * lines expected. xUnit creates a fresh test class instance for every test, so the log always
 * starts empty.
 */
using Xunit;

// Quest code calls the public trigger effects on the script; each adds one effect with its parameters.
public class TriggerEffectTests
{
    /// <summary>
    /// The script is built directly, without Host.Setup, because trigger effects need no map
    /// variables or players.
    /// </summary>
    private readonly RMScript m_Script = new RMScript();

    [Fact]
    public void QuestVariablesAndObjectives()
    {
        m_Script.TriggerEffect_QuestVarSet("Gold", 3);
        // The operator string is written into the line exactly as given.
        m_Script.TriggerEffect_QuestVarModify("Gold", "+", 2);
        m_Script.TriggerEffect_QuestObjectiveComplete(7, "Win");
        m_Script.TriggerEffect_QuestObjectiveFail(7, "Lose");

        Assert.Equal(new[] {
            "Effect Quest Var Set QVName=Gold Value=3",
            "Effect Quest Var Modify QVName=Gold Oper=+ Value=2",
            "Effect Quest Objective : Complete QuestID=7 ObjectiveName=Win",
            "Effect Quest Objective : Fail QuestID=7 ObjectiveName=Lose"
        }, m_Script.MapLog);
    }

    [Fact]
    public void AIAndArmies()
    {
        m_Script.TriggerEffect_AICreateDefendPlan(2, 5, "Hold", "Gate", 30.5f, 4, 12f);
        m_Script.TriggerEffect_ArmyDeploy(2, 5, "Hoplite", "Gate", 6, "true");
        // The overload without a heading logs Heading=0, which the previous line shows.
        m_Script.TriggerEffect_ArmyDeploy(2, 5, "Hoplite", "Gate", 6, 90, "false");
        // Flags such as AttackMove are passed as strings and logged word for word.
        m_Script.TriggerEffect_ArmyMove(2, 5, "Hill", "false", 9);

        Assert.Equal(new[] {
            "Effect AI Create Defend Plan SrcArmy=2:5 PlanName=Hold Area=Gate EngageRange=30.5 EvaluationFrequency=4 GatherDistance=12",
            "Effect Army Deploy SrcArmy=2:5 ProtoName=Hoplite Location=Gate Count=6 Heading=0 Clear=true",
            "Effect Army Deploy SrcArmy=2:5 ProtoName=Hoplite Location=Gate Count=6 Heading=90 Clear=false",
            "Effect Army Move SrcArmy=2:5 DstPoint=Hill AttackMove=false EventID=9",
        }, m_Script.MapLog);
    }

    [Fact]
    public void PlayersUnitsResourcesDiplomacyAndTechs()
    {
        m_Script.TriggerEffect_PlayerDestroyAllUnits(3);
        m_Script.TriggerEffect_PlayerDestroyAllBuildings(3);
        // HIT_POINTS is logged as Field=0, and this effect always records Relativity=Absolute.
        m_Script.TriggerEffect_ModifyProtounit(1, "Hoplite", ModifyProtoUnitFields.HIT_POINTS, 2.5f);
        m_Script.TriggerEffect_DiplomacyOneWay(1, "Enemy", 2);
        // The tech id and status are plain integers, logged as given.
        m_Script.TriggerEffect_SetTechStatus(1, 113, 2);

        Assert.Equal(new[] {
            "Effect Player Destroy All Units Player=3",
            "Effect Player Destroy All Buildings Player=3",
            "Effect Modify ProtoUnit PlayerID=1 ProtoUnit=Hoplite Field=0 Delta=2.5 Relativity=Absolute",
            "Effect Diplomacy One Way Player1=1 Status=Enemy Player2=2",
            "Effect Set Tech Status PlayerID=1 TechID=113 Status=2"
        }, m_Script.MapLog);
    }

    [Fact]
    public void PresentationAndEvents()
    {
        m_Script.TriggerEffect_FlareMinimap(1, 3f, "Gate", "true");
        m_Script.TriggerEffect_CounterAddTimer("Clock", 0, 60, "Hurry", 4);
        m_Script.TriggerEffect_RevealerCreate(1, "Eye", "Hill", 20f, "false");
        // A unit argument is logged with a "unit" prefix before its id.
        m_Script.TriggerEffect_AttachEffect(42, "Glow.xml");
        m_Script.TriggerEffect_FireEvent(4);

        Assert.Equal(new[] {
            "Effect Flare Minimap PlayerID=1 Duration=3 Position=Gate Flash=true",
            "Effect Counter:Add Timer Name=Clock Start=0 Stop=60 Msg=Hurry Event=4",
            "Effect Revealer : Create PlayerID=1 RevealerName=Eye RevealerLoc=Hill RevealerLOS=20 BlackmapOnly=false",
            "Effect Attach Effect SrcObject=unit 42 Filename=Glow.xml",
            "Effect Fire Event EventID=4"
        }, m_Script.MapLog);
    }
}
