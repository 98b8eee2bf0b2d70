using System;
using System.Data;

namespace Ixtador.Framework.Security
{
	/// <summary>
	/// Typed data set holding the licence authorization keys.
	/// </summary>
	public class DataSetAuthorizationInfo : DataSet
	{
		#region Private Members

		AuthorizationInfoDataTable m_AuthorizationInfo;

		#endregion
		#region Public Constructor

		public DataSetAuthorizationInfo()
		{
			DataSetName = "DataSetAuthorizationInfo";
			m_AuthorizationInfo = new AuthorizationInfoDataTable();
			Tables.Add( m_AuthorizationInfo );
		}

		#endregion
		#region Public Properties

		public AuthorizationInfoDataTable AuthorizationInfo
		{
			get { return m_AuthorizationInfo; }
		}

		#endregion
		#region Nested Types

		/// <summary>
		/// The authorization keys, one row per key.
		/// </summary>
		public class AuthorizationInfoDataTable : DataTable
		{
			public AuthorizationInfoDataTable() : base( "AuthorizationInfo" )
			{
				DataColumn keyColumn = Columns.Add( "AuthorizationKey", typeof( string ) );
				Columns.Add( "Description", typeof( string ) );
				Columns.Add( "AllowAccess", typeof( bool ) ).DefaultValue = false;
				Columns.Add( "AllowInsert", typeof( bool ) ).DefaultValue = false;
				Columns.Add( "AllowUpdate", typeof( bool ) ).DefaultValue = false;
				Columns.Add( "Filter", typeof( string ) );
				PrimaryKey = new DataColumn[] { keyColumn };
			}

			public AuthorizationInfoRow FindByAuthorizationKey( string AuthorizationKey )
			{
				return (AuthorizationInfoRow)Rows.Find( AuthorizationKey );
			}

			public AuthorizationInfoRow NewAuthorizationInfoRow()
			{
				return (AuthorizationInfoRow)NewRow();
			}

			protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
			{
				return new AuthorizationInfoRow( builder );
			}

			protected override Type GetRowType()
			{
				return typeof( AuthorizationInfoRow );
			}
		}

		/// <summary>
		/// One authorization key and its access flags.
		/// </summary>
		public class AuthorizationInfoRow : DataRow
		{
			internal AuthorizationInfoRow( DataRowBuilder builder ) : base( builder )
			{
			}

			public string AuthorizationKey
			{
				get { return (string)this["AuthorizationKey"]; }
				set { this["AuthorizationKey"] = value; }
			}

			public string Description
			{
				get { return (string)this["Description"]; }
				set { this["Description"] = value; }
			}

			public bool AllowAccess
			{
				get { return (bool)this["AllowAccess"]; }
				set { this["AllowAccess"] = value; }
			}

			public bool AllowInsert
			{
				get { return (bool)this["AllowInsert"]; }
				set { this["AllowInsert"] = value; }
			}

			public bool AllowUpdate
			{
				get { return (bool)this["AllowUpdate"]; }
				set { this["AllowUpdate"] = value; }
			}

			public string Filter
			{
				get { return (string)this["Filter"]; }
				set { this["Filter"] = value; }
			}
		}

		#endregion
	}
}
