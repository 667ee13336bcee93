/*
 * Carries the service data editor type of the newly shown handler, or null when the settings are
 * null.
 */
using System;

namespace App.Schematics;

public class EditorTypeChangedEventArgs : EventArgs
{
	private Type serviceDataEditorType;

	public Type ServiceDataEditorType
	{
		get
		{
			return serviceDataEditorType;
		}
		private set
		{
			serviceDataEditorType = value;
		}
	}

	public EditorTypeChangedEventArgs(Type editorType)
	{
		ServiceDataEditorType = editorType;
	}
}
