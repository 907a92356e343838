public class BUntargetableCommand : BBaseCommand
{
}
