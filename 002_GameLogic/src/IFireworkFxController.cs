/*
 * Plays a firework effect of the given type and returns its effect object.
 */
namespace GameLogic
{
    public interface IFireworkFxController
    {
        IFxObject Fireworks(int type);
    }
}
