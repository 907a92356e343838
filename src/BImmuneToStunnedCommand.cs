public class BImmuneToStunnedCommand : BBaseCommand
{
}
