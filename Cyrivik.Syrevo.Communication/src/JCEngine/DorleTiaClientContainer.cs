/*
 * Gives client wrappers a DorleTiaClient that is fixed at construction.
 */
namespace Cyrivik.Syrevo.Communication.JCEngine
{
    internal class DorleTiaClientContainer
    {
        protected DorleTiaClient Client { get; private set; }

        public DorleTiaClientContainer(DorleTiaClient client) { Client = client; }
    }
}
