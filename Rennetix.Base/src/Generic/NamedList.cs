/*
 * A List with a name, written to XML as a Name element followed by the items serialized as a
 * List<T>. ReadXml reads that same layout back into an existing instance. AddRange is redeclared
 * to return the list so that calls can be chained.
 */
namespace Rennetix.Base.Generic
{
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;

	public class NamedList<T> : List<T>, IXmlSerializable
	{
		private string _Name = "";

		public NamedList()
		{
		}

		[System.Xml.Serialization.XmlAttribute("alpha")]
		public string Name
		{
			get { return _Name; }
			// The setter is private, so the name is set only by the constructor or by ReadXml.
			private set { _Name = value; }
		}

		public NamedList(string _Name)
		{
			this._Name = _Name;
		}

		public override string ToString()
		{
			string result = "NamedList : " + _Name + "\n";

			foreach (T item in this)
			{
				result = result + item.ToString() + "\n";
			}

			return result;
		}

		public NamedList<T> AddRange(IEnumerable<T> collection)
		{
			// Redéfinition plus fluent interface!
			base.AddRange(collection);
			return this;
		}

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// For an empty element, reader.Read consumes it and the method returns with the list
			// unchanged.
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<T>));
			XmlSerializer xmlSerializerItem = new XmlSerializer(typeof(string));

			// Vérification du contenu
			bool wasEmpty = reader.IsEmptyElement;

			// Avancement
			reader.Read();

			// Contrôle sur le faux élément vide (pour le Serializer)
			if (wasEmpty)
				return;

			// Lecture du Name
			reader.ReadStartElement("Name");
			Name = (string)xmlSerializerItem.Deserialize(reader);
			reader.ReadEndElement();

			List<T> items = xmlSerializer.Deserialize(reader) as List<T>;
			// The items are appended, so reading into a list that already has items keeps the old
			// ones.
			this.AddRange(items);

			// Fin
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<T>));
			XmlSerializer xmlSerializerItem = new XmlSerializer(typeof(string));

			// Inscription du Name
			writer.WriteStartElement("Name");
			// The name goes out as a nested string element before the items, which is the order
			// ReadXml expects.
			xmlSerializerItem.Serialize(writer, this.Name);
			writer.WriteEndElement();

			// Inscription des éléments
			xmlSerializer.Serialize(writer, this);
		}

		#endregion IXmlSerializable Members
	}
}
