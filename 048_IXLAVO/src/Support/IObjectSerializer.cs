/*
 * Contract for reading an object from a stream and writing an object to one.
 */
using System.IO;
namespace Support
{
	internal interface IObjectSerializer
	{
		object Deserialize(System.IO.Stream stream);
		void Serialize(System.IO.Stream stream, object obj);
	}
}
