/*
 * Draws the slot-machine selection menu with immediate-mode GUI, also in the editor, and creates
 * the userData prefab when no object named "UserData(Clone)" exists. OnGUI lays out a boxed row
 * five buttons wide and shifts it by pageNumber pages. Clicking a slot loads its scene once the
 * saved "Level" reaches levelToUnlock. A locked slot shows a lock and, while hovered, its required
 * level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class Lobby : MonoBehaviour
{
	public GUISkin menuSkin;

	public GameObject userData;

	public LevelInfo[] slotData;

	public Vector2 buttonSize;

	public Texture lockTexture;

	public Vector2 lockSize;

	public Vector2 lockOffset;

	private int menuNumber;

	private float pageOffset;

	private float pageNumber;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject data = null;
		if (GameObject.Find("UserData(Clone)") != null)
		{
			data = GameObject.Find("UserData(Clone)");
		}
		if (data == null)
		{
			UnityEngine.Object.Instantiate(this.userData, this.transform.position, this.transform.rotation);
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = this.menuSkin;
		if (this.slotData.Length > 0)
		{
			// The box fits five buttons with 5-pixel gaps and margins: a button width of 100 gives
			// 5*100+30 = 530.
			float groupWidth = 5 * this.buttonSize.x + 30;
			GUI.BeginGroup(new Rect(Screen.width / 2 - groupWidth / 2, 90, groupWidth, this.buttonSize.y + 10), string.Empty, "Box");
			for (int index = 0; index < this.slotData.Length; index++)
			{
				// Button i sits at 5 + i*(width+5) inside the group, so buttons after the fifth
				// lie outside the box and are clipped until their page is shown.
				Vector2 buttonPosition = new Vector2(this.buttonSize.x * index + 5 + index * 5, 5);
				// Each page moves the row left by groupWidth - 5. With width 100, page 1 shifts by
				// 525, so button 5 lands at 530-525 = 5, where button 0 sat.
				float pageShift = groupWidth * this.pageNumber - this.pageNumber * 5;
				Rect rect = new Rect(buttonPosition.x - pageShift, buttonPosition.y, this.buttonSize.x, this.buttonSize.y);
				if (this.slotData[index].Icon != null)
				{
					if (GUI.Button(rect, this.slotData[index].Icon) && this.slotData[index].levelToUnlock <= PlayerPrefs.GetInt("Level") && this.slotData[index].Icon.name != "ComingSoon Logo")
					{
						Application.LoadLevel(this.slotData[index].sceneName);
					}
					if (this.slotData[index].levelToUnlock > PlayerPrefs.GetInt("Level") && this.slotData[index].Icon.name != "ComingSoon Logo")
					{
						GUI.Label(new Rect(buttonPosition.x - pageShift + this.lockOffset.x, buttonPosition.y + this.lockOffset.y, this.lockSize.x, this.lockSize.y), this.lockTexture);
						// Inside a GUI group the mouse position is relative to the group, the same
						// space as rect.
						if (rect.Contains(Event.current.mousePosition))
						{
							GUI.Label(new Rect(buttonPosition.x - pageShift, buttonPosition.y, this.buttonSize.x, this.buttonSize.y / 2), "Level " + this.slotData[index].levelToUnlock.ToString());
						}
					}
				}
			}
			GUI.EndGroup();
		}
		// The arrows keep pageNumber between 0 and 4, so five pages of five slots can be reached.
		if (GUI.Button(new Rect(75, 90, 40, this.buttonSize.y + 10), "<") && this.pageNumber > 0)
		{
			this.pageNumber -= 1;
		}
		if (GUI.Button(new Rect(Screen.width - 115, 90, 40, this.buttonSize.y + 10), ">") && this.pageNumber < 4)
		{
			this.pageNumber += 1;
		}
	}

	public virtual void Main()
	{
	}
}
