/*
 * Keeps a trail of named pages. SetCurrentPage builds a fresh list on each call: if a page with
 * the same name is already on the trail, that entry takes the new URL and every later entry is
 * dropped; otherwise the page is appended. GetBreadCrumbs yields the list as it stands.
 */
using System.Collections.Generic;

namespace IXLAVO.Util
{
	public class BreadCrumbPage
	{
		public BreadCrumbPage(string pageName, string url)
		{
			PageName = pageName;
			Url = url;
		}

		public string PageName
		{
			get
			{
				return CPageName;
			}
			private set
			{
				CPageName = value;
			}
		}

		public string Url
		{
			get
			{
				return PUrl;
			}
			private set
			{
				PUrl = value;
			}
		}

		private string CPageName;

		private string PUrl;
	}

	public class BreadCrumbs
	{
		public BreadCrumbs()
		{
		}

		/// <summary>
		/// Names compare by ordinal equality. Example: with Home, List, Detail on the trail,
		/// ("List", u) leaves Home, List(u), while ("Edit", u) gives Home, List, Detail, Edit.
		/// </summary>
		public void SetCurrentPage(string currentPageName, string url)
		{
			BreadCrumbPage breadCrumbPage = new BreadCrumbPage(currentPageName, url);
			List<BreadCrumbPage> list = new List<BreadCrumbPage>();
            bool value = false;
			using (List<BreadCrumbPage>.Enumerator enumerator = BreadCrumbList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BreadCrumbPage breadCrumbPage2 = enumerator.Current;
					if (breadCrumbPage2.PageName != currentPageName)
					{
						list.Add(breadCrumbPage2);
					}
					else
					{
						list.Add(breadCrumbPage);
						value = true;
						break;
					}
				}
			}
			if (!value)
            {
				list.Add(breadCrumbPage);
            }
			BreadCrumbList = list;
		}

		public IEnumerable<BreadCrumbPage> GetBreadCrumbs()
		{
			foreach (BreadCrumbPage breadCrumbPage in BreadCrumbList)
			{
				yield return breadCrumbPage;
			}
		}

		private List<BreadCrumbPage> BreadCrumbList = new List<BreadCrumbPage>();
	}
}
