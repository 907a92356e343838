public class BDisableHealTargetCommand : BBaseCommand
{
}
