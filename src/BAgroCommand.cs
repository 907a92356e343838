public class BAgroCommand : BBaseCommand
{
}
