/*
 * Saves and loads objects as XML files with XmlSerializer, keeping one serializer in static fields
 * and rebuilding it whenever the requested type differs from the last one used. Serialize and
 * Deserialize report failure by returning false or null instead of throwing. SaveConfiguration
 * writes a new file directly; for an existing file it writes a ".tmp" sibling first and swaps it
 * in with File.Replace, keeping the old contents as ".bak".
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Rennetix.Helpers
{
	public static class BasicSerialization
	{
		/// <summary>
		/// Type the cached serializer was built for, shared by both Serialize and Deserialize.
		/// </summary>
		static Type m_DataTypeToSerialize = null;
		static XmlSerializer serialiser = null;

		public static bool Serialize(object config, string filename, Type[] extraTypes)
		{
			bool result = false;
			TextWriter writer = null;
			try
			{
				// extraTypes are read only when the serializer is rebuilt, so new extraTypes with
				// an unchanged type have no effect.
				if ((null == m_DataTypeToSerialize) || (m_DataTypeToSerialize != config.GetType()))
				{
					m_DataTypeToSerialize = config.GetType();
					if (null != extraTypes)
					{
						serialiser = new XmlSerializer(m_DataTypeToSerialize, extraTypes);
					}
					else
					{
						serialiser = new XmlSerializer(m_DataTypeToSerialize);
					}
				}

				writer = new StreamWriter(filename);
				serialiser.Serialize(writer, config);
				writer.Close();
				writer.Dispose();

				result = true;
			}
			catch (Exception)
			{
				if (null != writer)
					writer.Close();
			}

			return result;
		}

		public static object Deserialize(string filename, Type cfgType, Type[] extraTypes)
		{
			object result = null;
			FileStream stream = null;

			// A missing file returns null without opening anything.
			if (File.Exists(filename))
			{
				try
				{
					stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);

					if ((null == m_DataTypeToSerialize) || (m_DataTypeToSerialize != cfgType))
					{
						m_DataTypeToSerialize = cfgType;
						if (null != extraTypes)
						{
							serialiser = new XmlSerializer(m_DataTypeToSerialize, extraTypes);
						}
						else
						{
							serialiser = new XmlSerializer(m_DataTypeToSerialize);
						}
					}
					result = serialiser.Deserialize(stream);
					stream.Close();
				}
				catch (Exception)
				{
					if (null != stream)
						stream.Close();
				}
			}
			else
			{
			}
			return result;
		}


		private static String TemporaryFileName(string filename)
		{
			return string.Format("{0}.tmp", filename);
		}

		private static String BackupFileName(string filename)
		{
			return string.Format("{0}.bak", filename);
		}

		public static object LoadConfiguration(string filename, Type configType, Type[] extraTypes)
		{
			return Deserialize(filename, configType, extraTypes);
		}

		public static bool SaveConfiguration(object config, string filename, Type[] extraTypes)
		{
			bool success = false;
			String tmpFN = TemporaryFileName(filename);
			String bakFN = BackupFileName(filename);

			if (File.Exists(filename))
			{
				// The existing file is touched only after the temporary copy was written, so a
				// failed write leaves it as it was.
				if (Serialize(config, tmpFN, extraTypes))
				{
					try
					{
						// Any exception here, such as an IO error, leaves success false.
						File.Replace(tmpFN, filename, bakFN, false);
						success = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
				}
			}
			else
			{
				if (Serialize(config, filename, extraTypes))
				{
					success = true;
				}
				else
				{
				}
			}

			return success;
		}

	}
}
