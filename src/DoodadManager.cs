/*
 * Declares two classes whose only members are empty parameterless constructors.
 */
namespace MyCatVsZombies
{
    public class DoodadManager
    {
        public DoodadManager()
        {

        }
    }

    public class DoodadInstance
    {
        public DoodadInstance()
        {

        }
    }
}
