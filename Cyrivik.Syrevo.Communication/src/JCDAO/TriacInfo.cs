/*
 * Groups TriacValues for the primary controller and the two slaves.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class TriacInfo
    {
        public TriacValues Primary { get; set; }

        public TriacValues Slave1 { get; set; }

        public TriacValues Slave2 { get; set; }
    }
}
