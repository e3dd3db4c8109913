/*
 * Base for connection managers; subclasses supply open and close and share two protected flags.
 */
namespace ZenmeDor.DataManager
{
	public abstract class ConnectionManagerBase
	{
		protected bool connectionOpened;

		protected bool connectionIdle;

		public abstract void open();

		public abstract void close();
	}
}
