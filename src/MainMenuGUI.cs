using UnityEngine;

/// <summary>
/// NOTE: assumes a single line of text within its buttons
/// </summary>
public class MainMenuGUI : MonoBehaviour {

	/// <summary>
	/// Stores the skin for this MenuGUI
	/// must be assigned on the Inspector
	/// </summary>
	public GUISkin skin;

	/// <summary>
	/// Construction Enumeration
	/// stores possible states for this MenuGUI class
	/// </summary>
	public enum MenuState : int {
		/// <summary>
		/// The numeric values start at 0 in this order; OnGUI switches on them.
		/// </summary>
		MainScreen,
		Credits,
	};

	/// <summary>
	/// instantiate a variable to hold the current state of the MenuGUI
	/// and set it to the initial state "MainScreen"
	/// </summary>
	public MenuState state;
	
	/// <summary>
	/// Only logs when the skin is missing; the component stays enabled and every Draw method reads
	/// skin.
	/// </summary>
	void Awake() {
		/// tell the user when there's no GUISkin to use
		if(!skin){
			Debug.LogError("Please assign a skin on the Inspector.");
			return;
		}
		
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event, so each call draws exactly
	/// one screen for the current state.
	/// </summary>
	void OnGUI () {
		switch(state){
			case MenuState.MainScreen:		DrawMainScreen(); break;
			case MenuState.Credits:			DrawCredits(); break;
		}
	}


	void DrawCredits() {
		Rect menuRect = GetCreditsRect();
		GUILayout.BeginArea(menuRect, skin.box);

		// set the text to go to left
		TextAnchor align = skin.label.alignment;
		skin.label.alignment = TextAnchor.UpperLeft;

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
		// The tabs line the second name up under the first, which depends on the skin font's tab
		// stops.
		GUILayout.Label("Programming:\tAlex Example\n\t\t\t\t\t\tSam Sample\nArtwork:\t\t\tJordan Demo\n\t\t\t\t\t\t(Casey Placeholder)");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		// center the button using horizontal layout
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Width is capped at half the area and height is at least a fifth: a 640x540 credits area
		// gives a button at most 320 wide and at least 108 high.
		if(GUILayout.Button("Back to Menu", skin.button, 
		                     GUILayout.MaxWidth(menuRect.width/2),
		                     GUILayout.MinHeight(menuRect.height/5))) {
			// The new state is drawn from the next OnGUI call.
			state = MenuState.MainScreen;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		skin.label.alignment = align;
		GUILayout.EndArea();
	}

	/// <summary>
	/// Every BeginArea and BeginHorizontal must be closed in the same call. Flexible space on both
	/// sides of each button centres it, and the vertical flexible spaces spread the three rows
	/// evenly.
	/// </summary>
	void DrawMainScreen() {
		Rect menuRect = GetMenuRect();
		// create a new area using the style specified
		GUILayout.BeginArea(menuRect);
		
		// accumulate empty vertical space
		GUILayout.FlexibleSpace();

		// accumulate empty horizontal space
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		// Add Play Button
		if(GUILayout.Button("Play!", skin.button, 
		                     GUILayout.MaxWidth(menuRect.width/2),
		                     GUILayout.MinHeight(menuRect.height/5))) {
			// load the main game world
			Application.LoadLevel("main");
		}
		
		// accumulate more empty horizontal space
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		// accumulate empty vertical space
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Credits Button
		if(GUILayout.Button("Credits", skin.button, 
		                     GUILayout.MaxWidth(menuRect.width/2),
		                     GUILayout.MinHeight(menuRect.height/5))) {
			state = MenuState.Credits;
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Quit Button
		if(GUILayout.Button("Quit", skin.button, 
		                     GUILayout.MaxWidth(menuRect.width/2),
		                     GUILayout.MinHeight(menuRect.height/5))) {
			// quit the application
			Application.Quit();
		}
		
		// finish using empty space
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();

		// end the current area
		GUILayout.EndArea();
	}


	/// <summary>
	/// Same size as the menu, with its centre moved up by height/1.5: at a height of 1080 the
	/// centre goes from y 540 to y 180.
	/// </summary>
	Rect GetLogoRect() {
		Rect rect = GetMenuRect();
		// move the menu center up by 2/3rds of the height of the rect
		rect.center -= new Vector2(0, rect.height/1.5f);
		return rect;
	}

	/// <summary>
	/// Gets the rectangular area that the menu occupies.
	/// </summary>
	/// <returns>A rectangle position and size given in screen coordinates</returns>
	Rect GetMenuRect() {
		// make the width and height relative to the available display size
		Rect rect = new Rect(0, 0, Screen.width/1.5f, Screen.height/2);
		// center the rectangle to the available display area
		rect.center = new Vector2(Screen.width/2, Screen.height/2);
		// At 1920x1080 this is 1280x540 centred at (960, 540), covering x 320..1600 and y
		// 270..810.
		return rect;
	}

	/// <summary>
	/// A third of the screen width: 640 wide on a 1920 wide screen, with the same height and centre
	/// as the menu.
	/// </summary>
	Rect GetCreditsRect() {
		// make the width and height relative to the available display size
		Rect rect = new Rect(0, 0, Screen.width/3f, Screen.height/2);
		// center the rectangle to the available display area
		rect.center = new Vector2(Screen.width/2, Screen.height/2);
		return rect;
	}

}
