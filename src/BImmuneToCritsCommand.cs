public class BImmuneToCritsCommand : BBaseCommand
{
}
