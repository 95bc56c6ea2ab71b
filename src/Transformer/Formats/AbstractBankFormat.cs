/*
 * Base for the output formats: checks arguments, then hands writing to each subclass's _Write, and
 * derives name, extension and file name from the concrete type.
 */
using System;
using System.IO;
using System.Text;

namespace Transformer.Formats
{
	public abstract class AbstractBankFormat : IBankFormat
	{
		protected abstract void _Write(BatchPayment batch, TextWriter writer);

		/// <summary>
		/// Null becomes empty, whitespace is trimmed, then the text is cut, so 'ACME Trading' with
		/// length 5 gives 'ACME '.
		/// </summary>
		protected static string _TrimTo(string s, int length)
		{
			s = (s ?? string.Empty).Trim();
			if (s.Length > length) s = s.Substring(0, length);
			return s;
		}

		/// <summary>
		/// Converts euros to whole cents with Math.Round's default half-to-even rounding: 12.345
		/// gives 1234, 12.355 gives 1236.
		/// </summary>
		protected int _NormalizeAmount(decimal value)
		{
			return (Int32)Math.Round(value * 100);
		}

		#region [ IBankFormat Members ]

		public string GetFileName(BatchPayment batch)
		{
			// ddMMyy
			if (batch == null) throw new ArgumentNullException("batch");

			return string.Format("{0:ddMMyy}.{1}", batch.Date, this.FileExtension);
		}

		/// <summary>
		/// The uppercased type name, so class Kpc yields 'KPC', extension 'kpc' and file names of
		/// the form ddMMyy.kpc.
		/// </summary>
		public virtual string Name { get { return GetType().Name.ToUpper(); } }
		public virtual string FileExtension { get { return this.Name.ToLower(); } }
		public virtual Encoding FileEncoding { get { return Encoding.Default; } }
		public virtual void Write(BatchPayment batch, TextWriter writer)
		{
			if (batch == null) throw new ArgumentNullException("batch");
			if (writer == null) throw new ArgumentNullException("writer");

			this._Write(batch, writer);
		}

		#endregion
	}
}
