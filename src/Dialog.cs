using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a dialog between two units.
/// </summary>
public abstract class Dialog {
		
		/// <summary>
		/// Contains all different types of texts in a dialog.
		/// </summary>
		public enum TextType {Text, YesActionButtonText, NoActionButtonText, AnotherActionButtonText, LeaveActionButtonText};
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog"/> class.
		/// </summary>
		public Dialog ()
		{
				// initialize texts
				texts = new Dictionary<TextType, string> ();
				// Every text key is created up front so later indexer reads never throw
				// KeyNotFoundException; a null value means that text or button is absent.
				this.texts [Dialog.TextType.Text] = null;
				this.texts [Dialog.TextType.YesActionButtonText] = null;
				this.texts [Dialog.TextType.NoActionButtonText] = null;
				this.texts [Dialog.TextType.AnotherActionButtonText] = null;
				this.texts [Dialog.TextType.LeaveActionButtonText] = null;
		} // Dialog ()
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public abstract int Id { get; }
		/// <summary>
		/// The talker.
		/// </summary>
		public Unit Talker; // Talker
		/// <summary>
		/// The talkee.
		/// </summary>
		public Unit Talkee; // Talkee
		
		/// <summary>
		/// The dialog close range.
		/// </summary>
		public float dialogCloseRange = 5f; // dialogCloseRange
		
		/// <summary>
		/// The texts.
		/// </summary>
		public Dictionary<TextType, string> texts; // texts
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public virtual bool RequirementsMet ()
		{
				return true;
		} // RequirementsMet
		
		/// <summary>
		/// Checks whether the dialog contains any quests.
		/// </summary>
		/// <returns><c>true</c>, if so, <c>false</c> otherwise.</returns>
		public virtual bool HasQuest ()
		{
				return false;
		} // HasQuest
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public virtual void YesAction ()
		{
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public virtual void NoAction ()
		{
		} // NoAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public virtual void AnotherAction ()
		{
		} // AnotherAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Leave" button is pressed.
		/// </summary>
		public virtual void LeaveAction ()
		{
				// Closing goes through the event dispatcher, so overrides must call this base
				// method to end the dialog.
				EventDispatcher.EventDialogClosed ();
		} // LeaveAction
		
		/// <summary>
		/// Occurs when <see cref="Dialog"/> is opened - i.e. to add texts dependant on quest status.
		/// </summary>
		public virtual void OnOpen ()
		{
		} // OnOpen
		
		/// <summary>
		/// Renders the dialog GUI, calls "Action" after a button is pressed.
		/// </summary>
		public virtual void DialogAction (GUISkin skin)
		{
				// draw dialog

				TextAnchor old = skin.label.alignment;
				// The previous label alignment is kept in old and put back at the end of drawing.
				skin.label.alignment = TextAnchor.MiddleCenter;
				GUILayout.BeginArea (new Rect (Screen.width - 350, 50, 300, Screen.height - 200), "Dialog", skin.box);
				GUILayout.FlexibleSpace ();
				GUILayout.Label (texts [Dialog.TextType.Text]);
				// A null text hides its button; buttons are checked in the order Yes, No, Another,
				// Leave.
				if (texts [Dialog.TextType.YesActionButtonText] != null) {
						if (GUILayout.Button (texts [Dialog.TextType.YesActionButtonText])) {
								YesAction ();
								// Returns straight after the handler, so at most one action runs
								// per GUI pass; the area is closed and the alignment put back first.
								GUILayout.EndArea ();
								skin.label.alignment = old;
								return;
						}
				}
				if (texts [Dialog.TextType.NoActionButtonText] != null) {
						if (GUILayout.Button (texts [Dialog.TextType.NoActionButtonText])) {
								NoAction ();
								GUILayout.EndArea ();
								skin.label.alignment = old;
								return;
						}
				}
				if (texts [Dialog.TextType.AnotherActionButtonText] != null) {
						if (GUILayout.Button (texts [Dialog.TextType.AnotherActionButtonText])) {
								AnotherAction ();
								GUILayout.EndArea ();
								skin.label.alignment = old;
								return;
						}
				}
				if (texts [Dialog.TextType.LeaveActionButtonText] != null) {
						if (GUILayout.Button (texts [Dialog.TextType.LeaveActionButtonText])) {
								LeaveAction ();
								GUILayout.EndArea ();
								skin.label.alignment = old;
								return;
						}
				}
				GUILayout.FlexibleSpace ();
				GUILayout.EndArea ();
				skin.label.alignment = old;
		} // DialogAction
		
		/// <summary>
		/// Gets the main text of dialog.
		/// </summary>
		/// <returns>The text.</returns>
		public virtual string GetText ()
		{
				return texts [Dialog.TextType.Text];
		}
		
		/// <summary>
		/// Nulls the text.
		/// </summary>
		protected void NullText ()
		{
				texts [Dialog.TextType.YesActionButtonText] = null;
				texts [Dialog.TextType.NoActionButtonText] = null;
				texts [Dialog.TextType.AnotherActionButtonText] = null;
				// After NullText only the Leave button remains, with a fixed label.
				texts [Dialog.TextType.LeaveActionButtonText] = "(odejit)";
		} // NullText

		/// <summary>
		/// Gets the text of dialog for specified deltaTime.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="time">Delta time.</param>
		public virtual string GetText (float time)
		{
				// By default the time is ignored and the main text is returned.
				return GetText ();
		}
		
} // Dialog
