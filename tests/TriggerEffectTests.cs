using Xunit;

// Quest code calls the public trigger effects on the script; each adds one effect with its parameters.
public class TriggerEffectTests
{
    private readonly RMScript m_Script = new RMScript();

    [Fact]
    public void QuestVariablesAndObjectives()
    {
        m_Script.TriggerEffect_QuestVarSet("Gold", 3);
        m_Script.TriggerEffect_QuestVarModify("Gold", "+", 2);
        m_Script.TriggerEffect_QuestVarEcho("Gold");
        m_Script.TriggerEffect_QuestObjectiveComplete(7, "Win");
        m_Script.TriggerEffect_QuestObjectiveFail(7, "Lose");

        Assert.Equal(new[] {
            "Effect Quest Var Set QVName=Gold Value=3",
            "Effect Quest Var Modify QVName=Gold Oper=+ Value=2",
            "Effect Quest Var Echo QVName=Gold",
            "Effect Quest Objective : Complete QuestID=7 ObjectiveName=Win",
            "Effect Quest Objective : Fail QuestID=7 ObjectiveName=Lose"
        }, m_Script.MapLog);
    }

    [Fact]
    public void AIAndArmies()
    {
        m_Script.TriggerEffect_AICreateDefendPlan(2, 5, "Hold", "Gate", 30.5f, 4, 12f);
        m_Script.TriggerEffect_AIFunc(2, "Rush", 1);
        m_Script.TriggerEffect_ArmyDeploy(2, 5, "Hoplite", "Gate", 6, "true");
        m_Script.TriggerEffect_ArmyDeploy(2, 5, "Hoplite", "Gate", 6, 90, "false");
        m_Script.TriggerEffect_ArmyMove(2, 5, "Hill", "true");
        m_Script.TriggerEffect_ArmyMove(2, 5, "Hill", "false", 9);
        m_Script.TriggerEffect_ArmyBuildBuilding(2, 5, "Tower", "Hill");
        m_Script.TriggerEffect_ArmyFlash(2, 5, 1.5f);
        m_Script.TriggerEffect_ArmyConvert(2, 5, 1);
        m_Script.TriggerEffect_ArmySetStance(2, 5, "Defensive");

        Assert.Equal(new[] {
            "Effect AI Create Defend Plan SrcArmy=2:5 PlanName=Hold Area=Gate EngageRange=30.5 EvaluationFrequency=4 GatherDistance=12",
            "Effect AI Func PlayerID=2 FnName=Rush Parameter=1",
            "Effect Army Deploy SrcArmy=2:5 ProtoName=Hoplite Location=Gate Count=6 Heading=0 Clear=true",
            "Effect Army Deploy SrcArmy=2:5 ProtoName=Hoplite Location=Gate Count=6 Heading=90 Clear=false",
            "Effect Army Move SrcArmy=2:5 DstPoint=Hill AttackMove=true",
            "Effect Army Move SrcArmy=2:5 DstPoint=Hill AttackMove=false EventID=9",
            "Effect Army Build Building SrcArmy=2:5 ProtoUnit=Tower DstPoint=Hill",
            "Effect Army Flash SrcArmy=2:5 Duration=1.5",
            "Effect Army Convert SrcArmy=2:5 PlayerID=1",
            "Effect Army Set Stance SrcArmy=2:5 Stance=Defensive"
        }, m_Script.MapLog);
    }

    [Fact]
    public void PlayersUnitsResourcesDiplomacyAndTechs()
    {
        m_Script.TriggerEffect_PlayerDestroyAllUnits(3);
        m_Script.TriggerEffect_PlayerDestroyAllBuildings(3);
        m_Script.TriggerEffect_SetPlayerDefeated(3);
        m_Script.TriggerEffect_ModifyProtounit(1, "Hoplite", ModifyProtoUnitFields.HIT_POINTS, 2.5f);
        m_Script.TriggerEffect_ModifyProtounit(1, "Hoplite", ModifyProtoUnitFields.RANGED_DAMAGE, 2f, "Relative");
        m_Script.TriggerEffect_ForbidAndDisableUnit(1, "Hoplite");
        m_Script.TriggerEffect_UnforbidAndEnableUnit(1, "Hoplite");
        m_Script.TriggerEffect_UnitCreate(1, "Villager", "Home");
        m_Script.TriggerEffect_UnitCreateMulti(1, "Villager", "Home", 4, 45);
        m_Script.TriggerEffect_GrantResources(1, "Food", 200);
        m_Script.TriggerEffect_Diplomacy(1, "Ally", 2);
        m_Script.TriggerEffect_DiplomacyOneWay(1, "Enemy", 2);
        m_Script.TriggerEffect_SetTechStatus(1, 113, 2);

        Assert.Equal(new[] {
            "Effect Player Destroy All Units Player=3",
            "Effect Player Destroy All Buildings Player=3",
            "Effect Set Player Defeated Player=3",
            "Effect Modify ProtoUnit PlayerID=1 ProtoUnit=Hoplite Field=0 Delta=2.5 Relativity=Absolute",
            "Effect Modify ProtoUnit PlayerID=1 ProtoUnit=Hoplite Field=2 Delta=2 Relativity=Relative",
            "Effect Forbid and Disable Unit PlayerID=1 ProtoUnit=Hoplite",
            "Effect Unforbid and Enable Unit PlayerID=1 ProtoUnit=Hoplite",
            "Effect Unit Create PlayerID=1 ProtoName=Villager Location=Home",
            "Effect Unit Create Multi PlayerID=1 ProtoName=Villager Location=Home Count=4 Heading=45",
            "Effect Grant Resources PlayerID=1 ResName=Food Amount=200",
            "Effect Diplomacy Player1=1 Status=Ally Player2=2",
            "Effect Diplomacy One Way Player1=1 Status=Enemy Player2=2",
            "Effect Set Tech Status PlayerID=1 TechID=113 Status=2"
        }, m_Script.MapLog);
    }

    [Fact]
    public void PresentationAndEvents()
    {
        m_Script.TriggerEffect_FlareMinimap(1, 3f, "Gate", "true");
        m_Script.TriggerEffect_FlashUI("Score", 2, 1f, 0.5f, 0f);
        m_Script.TriggerEffect_CounterAddTimer("Clock", 0, 60, "Hurry", 4);
        m_Script.TriggerEffect_SetLighting("Dusk", 2f);
        m_Script.TriggerEffect_RevealerCreate(1, "Eye", "Hill", 20f, "false");
        m_Script.TriggerEffect_RevealerSetActiveState("Eye", "true");
        m_Script.TriggerEffect_RenderFogBlackMap("true", "false");
        m_Script.TriggerEffect_PlaySoundSet("Horn");
        m_Script.TriggerEffect_AttachEffect(42, "Glow.xml");
        m_Script.TriggerEffect_FireEvent(4);

        Assert.Equal(new[] {
            "Effect Flare Minimap PlayerID=1 Duration=3 Position=Gate Flash=true",
            "Effect Flash UI Name=Score FlashLimit=2 ColorR=1 ColorG=0.5 ColorB=0",
            "Effect Counter:Add Timer Name=Clock Start=0 Stop=60 Msg=Hurry Event=4",
            "Effect Set Lighting SetName=Dusk FadeTime=2",
            "Effect Revealer : Create PlayerID=1 RevealerName=Eye RevealerLoc=Hill RevealerLOS=20 BlackmapOnly=false",
            "Effect Revealer : Set Active State RevealerName=Eye ActiveState=true",
            "Effect Render Fog/Black Map Fog=true Black=false",
            "Effect Play SoundSet SetName=Horn",
            "Effect Attach Effect SrcObject=unit 42 Filename=Glow.xml",
            "Effect Fire Event EventID=4"
        }, m_Script.MapLog);
    }
}
