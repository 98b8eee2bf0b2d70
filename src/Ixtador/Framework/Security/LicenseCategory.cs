namespace Ixtador.Framework.Security
{
	/// <summary>
	/// The kind of access an <see cref="IxtadorLicense"/> asks of an authorization key.
	/// </summary>
	public enum LicenseCategory
	{
		AllowAll,
		AllowInsert,
		AllowUpdate
	}
}
