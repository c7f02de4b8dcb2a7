namespace Velrozo.Calq
{
	/// <summary>
	/// Handler of the PreferencesDialog.Changed event, raised after OK has saved the preferences.
	/// </summary>
	public delegate void ChangedEventHandler(object sender, System.EventArgs e);
}
