/*
 * Base for persisted objects tied to a site: before saving, a missing site is replaced with a
 * placeholder site, and an object without a name displays a translated "Unnamed" label built from
 * its type name.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	public abstract class IntegritiObject : AbstractIntegritiObject, IPermissionableObject
	{

        [DelayLoad(false)]
        [ManyToOne(ColumnName = "Site_ID")]
        [IRCategory("Details")]
        [IRDisplayName("Site")]
        [Visibility(VisLevel.InGrid|VisLevel.InPropertyGrid|VisLevel.InWebInterface|VisLevel.InMultiSelect|VisLevel.ImportExport|VisLevel.Filter|VisLevel.ImportKey)]
        public override SiteKeyword Site
		{
			get { return _Site; }
			set { _Site = value; }
        }

		private SiteKeyword _Site;

		protected IntegritiObject()
		{
		}

		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
            // Runs after base validation so the object is never saved with a null site.
            if (Site == null)
			    Site = NavigationGroup.DummySite<SiteKeyword>(1);
		}

		public override string ToString()
		{
			// Whitespace-only names also get the fallback label.
			return !string.IsNullOrWhiteSpace(this.Name) ? this.Name : TS.TranslateFS("Unnamed {0}", AttributeHelper.GetTypeName(this.GetType(), false));
		}
	}
}
