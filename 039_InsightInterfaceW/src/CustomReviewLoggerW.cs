/*
 * Implements ICustomReviewLoggerW for COM with no generated class interface, so clients reach it
 * through that interface alone. Source, Name and reviewFormat keep whatever is assigned, and
 * reviewType always reports CustomReviewTypeNone. The setReview, log, entity and panelName methods
 * take their arguments and leave all state untouched.
 */
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("DCF96469-4FBE-4E0F-9B79-1FE3B4CACB06")]
	public class CustomReviewLoggerW : ICustomReviewLoggerW
	{
		public string Source { get; set; }

		public string Name { get; set; }

		public CustomReviewTypeW reviewType
		{
			get
			{
                return CustomReviewTypeW.CustomReviewTypeNone;
			}
		}

		public CustomReviewFormatW reviewFormat { get; set; }

		public void setReview1(string sVal, string sKey)
		{
		}

		public void setReview2(int nVal, int nKey)
		{
		}

		public void setReview3(string sVal, int nKey)
		{
		}

		public void log()
		{
		}

		public void setReview4(string sVal, string sKey, string sUser, string nArea)
		{
		}

        public void entityCaused(CustomReviewEntityCausedTypeW entityType, string sName)
		{
		}

        public void entityEffected(CustomReviewEntityEffectedTypeW entityType, string sName)
		{
		}

		public void panelName(bool bVirtual, string sPanelName)
		{
		}
	}
}
