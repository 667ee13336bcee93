/*
 * Data holder for a badge: a name, an optional validity window, and references to a
 * MediaDefinition and a Person. It does no checking, so ValidFrom may be later than ValidTo, and
 * either bound may be null to leave that side open.
 */
using System;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public class Badge
    {
        private string _BadgeName;
        /// <summary>
        /// Null here and in _ValidTo means that bound was not supplied. The class itself never
        /// compares the two bounds.
        /// </summary>
        private System.Nullable<System.DateTimeOffset> _ValidFrom;
        private System.Nullable<System.DateTimeOffset> _ValidTo;
        private IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.MediaDefinition _MediaDefinition;
        private IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.Person _Person;

        public Badge()
        {
        }

        public string BadgeName
        {
            get
            {
                return this._BadgeName;
            }
            set
            {
                this._BadgeName = value;
            }
        }

        public System.Nullable<System.DateTimeOffset> ValidFrom
        {
            get
            {
                return this._ValidFrom;
            }
            set
            {
                this._ValidFrom = value;
            }
        }

        public System.Nullable<System.DateTimeOffset> ValidTo
        {
            get
            {
                return this._ValidTo;
            }
            set
            {
                this._ValidTo = value;
            }
        }

        public IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.MediaDefinition MediaDefinition
        {
            get
            {
                return this._MediaDefinition;
            }
            // MediaDefinition is a class, so the setter keeps the caller's reference. Changes made
            // to that object later show up through this badge.
            set
            {
                this._MediaDefinition = value;
            }
        }

        public IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.Person Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }
    }
}
