// Stand-in for the Hydra plug-in framework, which is not available here. It holds only what the
// plug-in uses: the module controller with its image lists, the non-visual plug-in base class and
// the cross-platform interface marker. No host program loads plug-ins through it.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RemObjects.Hydra
{
    /// <summary>
    /// Marks the class a host uses as a plug-in module's entry point.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleControllerAttribute : Attribute
    {
    }

    /// <summary>
    /// A plug-in module's entry point; it hands the host the module's small and large icons.
    /// </summary>
    public class ModuleController : Component
    {
        public ImageList SmallImages { get; set; }
        public ImageList LargeImages { get; set; }
    }

    /// <summary>
    /// Base class of a plug-in without user interface.
    /// </summary>
    public class NonVisualPlugin : Component
    {
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>
    /// Marks an interface that a host and a plug-in share across the framework's boundary.
    /// </summary>
    public interface IHYCrossPlatformInterface
    {
    }
}
