/*
 * The contract for every output format: a display name, a file extension and encoding, writing a
 * batch, and naming its file.
 */
using System.IO;
using System.Text;

namespace Transformer.Formats
{
	public interface IBankFormat
	{
		string Name { get; }
		string FileExtension { get; }
		Encoding FileEncoding { get; }
		void Write(BatchPayment batch, TextWriter writer);
		string GetFileName(BatchPayment batch);
	}
}
