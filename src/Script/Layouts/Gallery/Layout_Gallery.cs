/*
 * Gallery screen. Thumbnails 1 to 4 are shown only if UserData reports them unlocked. Clicking
 * thumbnail i opens still i, and clicking a still closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Layout_Gallery : L3_LayoutController
{
	public override IEnumerator OnActiveLayout()
	{
		L3_ClickEvent.SetOnClickEvent(Find("ToTitleButoon"), delegate
		{
			ChangeLayout("Layout_Title");
		});

		for (int k = 1; k < 5; k++)
		{
			if (UserData.IsEnableGalleryImage(k))
			{
				base.transform.Find("OpenImages/Image" + k).gameObject.SetActive(true);
			}
		}

		for (int i = 1; i <= 4; i++)
		{
			// A C# for-loop variable is shared by every iteration, so without this copy each
			// handler would see i = 5 after the loop ends.
			int i_copy = i;
			L3_ClickEvent.SetOnClickEvent(Find("OpenImages/Image" + i_copy), delegate
			{
				base.transform.Find("Stills/Still" + i_copy).gameObject.SetActive(true);
			});
		}

		for (int j = 1; j <= 4; j++)
		{
			int j_copy = j;
			L3_ClickEvent.SetOnClickEvent(Find("Stills/Still" + j_copy), delegate
			{
				base.transform.Find("Stills/Still" + j_copy).gameObject.SetActive(false);
			});
		}
		yield return null;
	}

	private void EnableImageSet()
	{
	}
}
