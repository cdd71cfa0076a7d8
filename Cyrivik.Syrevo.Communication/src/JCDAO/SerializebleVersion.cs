/*
 * Stores a System.Version as four public integer properties, splitting it apart on set and
 * building a new Version on each get.
 */
using System;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    [Serializable()]
    public class SerializebleVersion
    {
        public SerializebleVersion()
        {
            this.Version = new System.Version(0, 0, 0, 0);
        }

        public System.Version Version
        { 
            get
            {
                // A Version built from fewer parts reports -1 for the missing ones, and these
                // checks pick the matching constructor: 1.2 is stored as 1, 2, -1, -1 and comes
                // back as 1.2, not 1.2.0.0.
                if (this.Build >= 0)
                {
                    if (this.Revision >= 0)
                    {
                        return new System.Version(this.Major, this.Minor, this.Build, this.Revision);
                    }
                    else
                    {
                        return new System.Version(this.Major, this.Minor, this.Build);
                    }
                }
                else
                {
                    return new System.Version(this.Major, this.Minor);
                }                      
            } 

            set
            {
                this.Major = value.Major;
                this.Minor = value.Minor;
                this.Build = value.Build;
                this.Revision = value.Revision;
            }
        }

        public int Major { get; set; }

        public int Minor { get; set; }

        public int Build { get; set; }

        public int Revision { get; set; } 
    }
}
