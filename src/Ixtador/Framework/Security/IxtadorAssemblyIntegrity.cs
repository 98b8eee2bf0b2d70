using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Ixtador.Framework.Security
{
	internal class IxtadorAssemblyIntegrity
	{
		#region Private Members

		static int s_Salt;
		static bool s_CallerCheckEnabled;
		static bool s_StrictCheckEnabled;
		static bool s_NoticeShown;
		static List<AssemblyRule> s_CallerRules;
		static List<AssemblyRule> s_StrictRules;

		#endregion
		#region Constructors

		internal IxtadorAssemblyIntegrity()
		{
		}

		static IxtadorAssemblyIntegrity()
		{
			s_CallerRules = new List<AssemblyRule>();
			s_StrictRules = new List<AssemblyRule>();
		}

		#endregion
		#region Internal Properties

		internal static int Salt
		{
			get
			{
				while( s_Salt == 0 )
				{
					s_Salt = Guid.NewGuid().GetHashCode();
				}

				return s_Salt;
			}
		}

		#endregion
		#region Internal Methods

		internal static void AddCallerRule( string assemblyName, string allowedCallerName )
		{
			s_CallerCheckEnabled = true;

			if( !string.IsNullOrEmpty( assemblyName ) )
			{
				int assemblyId, callerId;
				AssemblyRule rule;

				int salt = Salt;
				assemblyId = ( assemblyName + salt.ToString( CultureInfo.InvariantCulture ) ).GetHashCode();
				salt = Salt;
				callerId = ( allowedCallerName + salt.ToString( CultureInfo.InvariantCulture ) ).GetHashCode();

				foreach( AssemblyRule existing in s_CallerRules )
				{
					if( existing.Id == assemblyId )
					{
						if( !existing.AllowedIds.Contains( callerId ) )
						{
							existing.AllowedIds.Add( callerId );
						}

						return;
					}
				}

				rule = new AssemblyRule();
				rule.Id = assemblyId;
				rule.AllowedIds.Add( callerId );
				s_CallerRules.Add( rule );
			}
		}

		internal static void AddStrictRule( string assemblyName, string allowedCallerName )
		{
			if( !string.IsNullOrEmpty( assemblyName ) )
			{
				int assemblyId, callerId;
				AssemblyRule rule;

				int salt = Salt;
				assemblyId = ( assemblyName + salt.ToString( CultureInfo.InvariantCulture ) ).GetHashCode();
				salt = Salt;
				callerId = ( allowedCallerName + salt.ToString( CultureInfo.InvariantCulture ) ).GetHashCode();

				foreach( AssemblyRule existing in s_StrictRules )
				{
					if( existing.Id == assemblyId )
					{
						if( !existing.AllowedIds.Contains( callerId ) )
						{
							existing.AllowedIds.Add( callerId );
						}

						return;
					}
				}

				rule = new AssemblyRule();
				rule.Id = assemblyId;
				rule.AllowedIds.Add( callerId );
				s_StrictRules.Add( rule );
			}
		}

		internal static void Verify()
		{
			LicenseValidator validator = new LicenseValidator();

			if( Environment.UserInteractive )
			{
				if( s_CallerCheckEnabled || s_StrictCheckEnabled )
				{
					if( !validator.IsLicensed() )
					{
						if( s_StrictCheckEnabled )
						{
							VerifyCallStack( true );
							return;
						}

						if( s_CallerCheckEnabled )
						{
							VerifyCallStack( false );
						}
					}
				}
			}
		}

		internal static void EnableStrictCheck()
		{
			s_StrictCheckEnabled = true;
		}

		#endregion
		#region Private Methods

		static string GetAssemblyName( StackFrame frame )
		{
			MethodBase method = frame.GetMethod();

			if( method.DeclaringType != null )
			{
				if( method.DeclaringType.Assembly != null )
				{
					return method.DeclaringType.Assembly.GetName().Name;
				}
			}

			return string.Empty;
		}

		static void VerifyCallStack( bool strict )
		{
			string ownName = MethodBase.GetCurrentMethod().DeclaringType.Assembly.GetName().Name;
			int ownId;
			StackTrace stackTrace;
			Stream stream;

			int salt = Salt;
			ownId = ( ownName + salt.ToString() ).GetHashCode();
			stackTrace = new StackTrace();

			int index = 0;

			while( index < stackTrace.FrameCount - 1 )
			{
				string calleeName = GetAssemblyName( stackTrace.GetFrame( index ) );

				if( !string.IsNullOrEmpty( calleeName ) )
				{
					string callerName = string.Empty;
					int calleeId, callerId;
					int callerIndex = index + 1;

					while( callerIndex < stackTrace.FrameCount )
					{
						callerName = GetAssemblyName( stackTrace.GetFrame( callerIndex ) );

						if( !string.IsNullOrEmpty( callerName ) )
						{
							break;
						}

						callerIndex += 1;
					}

					if( !string.IsNullOrEmpty( callerName ) )
					{
						salt = Salt;
						calleeId = ( calleeName + salt.ToString() ).GetHashCode();
						salt = Salt;
						callerId = ( callerName + salt.ToString() ).GetHashCode();

						if( calleeId != callerId && callerId != ownId )
						{
							if( IsAllowed( calleeId, callerId, strict ) )
							{
								return;
							}

							if( strict )
							{
								break;
							}
						}
					}
				}

				index += 1;
			}

			stream = null;

			try
			{
				stream = typeof( LicenseValidator ).Assembly.GetManifestResourceStream( "<resource>" );

				byte[] buffer = new byte[stream.Length];
				stream.Read( buffer, 0, (int)stream.Length );

				Assembly noticeAssembly = Assembly.Load( buffer );
				object target = null;
				MethodInfo method = noticeAssembly.GetType( "<type>" ).GetMethod( "<method>" );

				if( !s_NoticeShown )
				{
					s_NoticeShown = true;

					method.Invoke( target, new object[] { "<message>" } );
				}
			}
			finally
			{
				if( stream != null )
				{
					stream.Dispose();
				}
			}
		}

		static bool IsAllowed( int assemblyId, int callerId, bool strict )
		{
			foreach( AssemblyRule rule in ( strict ? s_StrictRules : s_CallerRules ) )
			{
				if( assemblyId == rule.Id )
				{
					foreach( int allowedId in rule.AllowedIds )
					{
						if( callerId == allowedId )
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		#endregion
		#region Nested Types

		class AssemblyRule
		{
			int m_Id;
			List<int> m_AllowedIds;

			public AssemblyRule()
			{
				m_AllowedIds = new List<int>();
			}

			public int Id
			{
				get { return m_Id; }
				set { m_Id = value; }
			}

			public List<int> AllowedIds
			{
				get { return m_AllowedIds; }
			}
		}

		#endregion
	}
}
