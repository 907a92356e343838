public class BDisableSoulSkillCommand : BBaseCommand
{
}
