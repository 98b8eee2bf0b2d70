using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Ixtador.Framework.Security
{
	[ComVisible( false )]
    public class IxtadorLicense : License
    {
		#region Private Members

		LicenseCategory m_LicenseCategory;
		DataSetAuthorizationInfo m_DataSetAuthorizationInfo;
		IxtadorLicenseProvider m_IxtadorLicenseProvider;

		#endregion
		#region Public Constructor

		public IxtadorLicense( IxtadorLicenseProvider licenseProvider, DataSetAuthorizationInfo dataSetAuthInfo, LicenseCategory licenseCategory )
		{
			m_IxtadorLicenseProvider = licenseProvider;
			m_DataSetAuthorizationInfo = dataSetAuthInfo;
			m_LicenseCategory = licenseCategory;
		}

		#endregion
		#region Public Methods

		public bool LicenseKeyExist( string authorizationKey )
		{
			if( dsAuthInfo != null )
			{
				DataSetAuthorizationInfo.AuthorizationInfoDataTable table = dsAuthInfo.AuthorizationInfo;
				DataSetAuthorizationInfo.AuthorizationInfoRow row = null;

				row = table.FindByAuthorizationKey( authorizationKey );

				if( row != null )
				{
					return true;
				}
			}

			return false;
		}

		public void AddLicenseKey( string authorizationKey, string description, string filter )
		{
			if( dsAuthInfo != null )
			{
				DataSetAuthorizationInfo.AuthorizationInfoDataTable table = dsAuthInfo.AuthorizationInfo;
				DataSetAuthorizationInfo.AuthorizationInfoRow row = null;
				row = table.FindByAuthorizationKey( authorizationKey );

				if( row == null )
				{
					row = table.NewAuthorizationInfoRow();

					row.BeginEdit();

					row.AuthorizationKey = authorizationKey;
					row.Description = description;

					row.AllowAccess = false;
					row.AllowInsert = false;
					row.AllowUpdate = false;
					row.Filter = filter;

					row.EndEdit();

					table.Rows.Add( row );
				}
			}
		}

		public bool LicenseGranted( string authorizationKey )
		{
			bool bGranted = false;

			DataSetAuthorizationInfo.AuthorizationInfoDataTable table = dsAuthInfo.AuthorizationInfo;
			DataSetAuthorizationInfo.AuthorizationInfoRow row = null;

			row = table.FindByAuthorizationKey( authorizationKey );

			if( row != null )
			{
				switch( LicenseCategory )
				{
				case LicenseCategory.AllowAll:
					bGranted = row.AllowAccess;
					break;
				case LicenseCategory.AllowInsert:
					bGranted = row.AllowInsert;
					break;
				case LicenseCategory.AllowUpdate:
					bGranted = row.AllowUpdate;
					break;
				}
			}

			return bGranted;
		}

		public void SerializeAuthorizationKeys()
		{
			if( m_IxtadorLicenseProvider != null )
			{
				m_IxtadorLicenseProvider.SaveAuthorization( dsAuthInfo );
			}
		}

		#endregion
		#region Public Methods

		public sealed override void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		protected virtual void Dispose( bool disposing )
		{
			if( disposing && m_DataSetAuthorizationInfo != null )
			{
				m_DataSetAuthorizationInfo.Dispose();
			}

			m_DataSetAuthorizationInfo = null;
		}

		#endregion
		#region Public Properties

		public override string LicenseKey
		{
			get { return ""; }
		}

		DataSetAuthorizationInfo dsAuthInfo
		{
			get { return m_DataSetAuthorizationInfo; }
		}

		public IxtadorLicenseProvider LicenseProvider
		{
			get { return m_IxtadorLicenseProvider; }
		}

		public LicenseCategory LicenseCategory
		{
			get { return m_LicenseCategory; }
		}

		#endregion
    }
}
