namespace Ixtador.Framework.Security
{
	/// <summary>
	/// Keeps the licence authorization keys in an XML file.
	/// </summary>
	public class IxtadorLicenseProvider
	{
		#region Private Members

		string m_FileName;

		#endregion
		#region Public Constructor

		public IxtadorLicenseProvider( string fileName )
		{
			m_FileName = fileName;
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Writes the authorization keys to the provider's file.
		/// </summary>
		public void SaveAuthorization( DataSetAuthorizationInfo authorizationInfo )
		{
			authorizationInfo.WriteXml( m_FileName );
		}

		#endregion
	}
}
