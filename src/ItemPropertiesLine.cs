/*
 * One row of an item properties display. It fills the icon, text and count from a line description
 * and then shows the row. The icon image is disabled when the description has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPropertiesLine : BaseUIWindow
{
	[SerializeField]
	private Image skin;

	[SerializeField]
	private Text text;

	[SerializeField]
	private Text count;

	public void Setup(ItemProperties.LineDescription description, string count)
	{
		if(!skin.gameObject.activeSelf)
		{
			skin.gameObject.SetActive (true);
		}

		if(description.sprite != null)
		{
			if(!skin.enabled)
			{
				skin.enabled = true;
			}

			skin.sprite = description.sprite;
		}
		else
		{
			if(skin.enabled)
			{
				skin.enabled = false;
			}
		}

		text.text = description.text;
		this.count.text = count;

		SetActive (true);
	}

	public void Close()
	{
		this.SetActive (false);
	}
}
