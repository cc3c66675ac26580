/*
 * Holds the shared connection settings that each subclass's Excute reads through conn.
 */
namespace ZenveLin.NetDetect.Core
{
	public abstract class ConnectBase : IConnection
	{
		public abstract NetAssessState Excute();

		public ConnectBase(ConnectObject _conn)
		{
			this.conn = _conn;
		}

		protected ConnectObject conn;
	}
}
