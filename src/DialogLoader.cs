using System;
using UnityEngine;

/// <summary>
/// Loader of dialogs.
/// </summary>
public static class DialogLoader
{
		/// <summary>
		/// Loads the dialog.
		/// </summary>
		/// <returns>The dialog.</returns>
		/// <param name="dialogId">Dialog identifier.</param>
		public static Dialog LoadDialog (int dialogId)
		{
				
				// The class name is built from the id, so 7 gives "Dialog_7". Without an assembly
				// name, Type.GetType searches the calling assembly and mscorlib.
				Type dialogClass = Type.GetType (string.Format ("Dialog_{0}", dialogId));
				if (dialogClass == null) {
						Debug.LogError ("Dialog id " + dialogId + " has it's script missing!");
						return null;
				} else {
						// The dialog class must have a public parameterless constructor.
						return (Dialog)Activator.CreateInstance (dialogClass);
				}
						
		} // LoadDialog
} // DialogLoader
