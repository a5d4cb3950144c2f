/*
 * Reads ints, floats and strings from a stream returned by Resources.startStream; close ends the
 * reading.
 */
namespace com.alrania.engine.adapters {

	public interface Stream {

		int readInt();
		float readFloat();
		string readString();
		void close();
		string getName();
	}
}
