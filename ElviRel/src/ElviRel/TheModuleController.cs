/*
 * Hydra module controller whose constructor builds two 8-bit, 16x16 image lists owned by a
 * component container and registers them as the module's small and large images.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using Cyrivik.Syrevo.Communication;

namespace ElviRel
{
    [ModuleController]
    public class TheModuleController : ModuleController
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList smallImages;
        private System.Windows.Forms.ImageList largeImages;

        public TheModuleController()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            // Disposing the container also disposes both ImageList instances, because each was
            // created with it as its container.
            if( disposing && ( components != null ) )
                components.Dispose();

            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            // initialize our components
            components		= new System.ComponentModel.Container();
            smallImages		= new System.Windows.Forms.ImageList(this.components);
            largeImages		= new System.Windows.Forms.ImageList(this.components);

            // Small icons image list
            this.smallImages.ColorDepth 		= System.Windows.Forms.ColorDepth.Depth8Bit;
            this.smallImages.ImageSize 			= new System.Drawing.Size(16, 16);
            this.smallImages.TransparentColor 	= System.Drawing.Color.Transparent;
            
            // Large icons image list
            this.largeImages.ColorDepth 		= System.Windows.Forms.ColorDepth.Depth8Bit;
            this.largeImages.ImageSize 			= new System.Drawing.Size(16, 16);
            this.largeImages.TransparentColor 	= System.Drawing.Color.Transparent;

            // Registers image lists
            this.LargeImages			= largeImages;
            this.SmallImages			= smallImages;
        }

        #endregion
    }
}
