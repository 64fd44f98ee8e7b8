using UnityEngine;

public class EventDialogDisplayer : MonoBehaviour {

    public Dialog dialog;
    public Names.DIds dialogId;
    public Transform focus;

    public GUISkin skin;

	// Use this for initialization
	void Start () {
        dialog = DialogLoader.LoadDialog((int) dialogId);
	}
    
    void OnGUI()
    {
        // Text shows only while focus is within the dialog's close range and its requirements are
        // met.
        if (Vector3.Distance(focus.position, gameObject.transform.position) <= dialog.dialogCloseRange && dialog.RequirementsMet())
        {
            // OnGUI can run several times a frame; the text's time moves on only on the repaint.
            GUI.Label(new Rect(0, 0, Screen.width, 80), dialog.GetText(Event.current.type == EventType.Repaint ? Time.deltaTime : 0), skin.label);
        }
    }
}
