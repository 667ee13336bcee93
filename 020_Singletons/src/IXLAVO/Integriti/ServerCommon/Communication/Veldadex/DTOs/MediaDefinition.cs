/*
 * Data holders for media definitions. A MediaDefinition has an id, a display name and a list of
 * MediaApplicationDefinition entries, each with its own id, display name and company code.
 * RefApplicationDefinition links a badge number to an application-definition id held as a plain
 * int. None of these classes validate their values or create child objects.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public class MediaDefinition
    {
        private int _MediaDefinitionId;
        private string _DisplayName;
        /// <summary>
        /// Stays null until assigned; the constructor does not create an empty list, so callers
        /// must check for null before iterating.
        /// </summary>
        private List<MediaApplicationDefinition> _MediaApplicationDefinitions;

        public MediaDefinition()
        {
        }

        public int MediaDefinitionId
        {
            get
            {
                return this._MediaDefinitionId;
            }
            set
            {
                this._MediaDefinitionId = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this._DisplayName;
            }
            set
            {
                this._DisplayName = value;
            }
        }

        public List<MediaApplicationDefinition> MediaApplicationDefinitions
        {
            get
            {
                // Returns the stored List itself, not a copy, so adding to or removing from the
                // result changes this definition.
                return this._MediaApplicationDefinitions;
            }
            set
            {
                this._MediaApplicationDefinitions = value;
            }
        }
    }

    public class MediaApplicationDefinition
    {
        private int _MediaApplicationDefinitionId;
        private string _DisplayName;
        private string _CompanyCode;

        public MediaApplicationDefinition()
        {
        }

        public int MediaApplicationDefinitionId
        {
            get
            {
                return this._MediaApplicationDefinitionId;
            }
            set
            {
                this._MediaApplicationDefinitionId = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this._DisplayName;
            }
            set
            {
                this._DisplayName = value;
            }
        }

        public string CompanyCode
        {
            get
            {
                return this._CompanyCode;
            }
            set
            {
                this._CompanyCode = value;
            }
        }
    }

    public partial class RefApplicationDefinition
    {
        private string _BadgeNumber;
        /// <summary>
        /// Non-nullable int, so an unset reference reads as 0 rather than null.
        /// </summary>
        private int _ApplicationDefinitionFk;

        public RefApplicationDefinition()
        {
        }

        
        public string BadgeNumber
        {
            get
            {
                return this._BadgeNumber;
            }
            set
            {
                this._BadgeNumber = value;
            }
        }

        
        public int ApplicationDefinitionFk
        {
            get
            {
                return this._ApplicationDefinitionFk;
            }
            set
            {
                this._ApplicationDefinitionFk = value;
            }
        }
    }
}
