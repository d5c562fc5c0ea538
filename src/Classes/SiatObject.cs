/*
 * Base class that converts messages between objects and XML with an XmlSerializer built for the
 * runtime type. ToXml serializes the instance and returns the root element with its attributes
 * stripped. FromXElement deserializes a fresh instance, writing a console trace first. Bind then
 * copies that instance's public fields and writable properties into this object by name, so the
 * caller's existing object receives the values.
 */
using System;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

// ReSharper disable InconsistentNaming

namespace LibreriaConexion.Classes
{
    public class SiatObject
    {
        /// <summary>
        /// Copies public fields and writable properties, such as nit, by name; a type mismatch
        /// throws.
        /// </summary>
        public void Bind(object obj)
        {
            if (obj == null)
                return;
            foreach (var fi in obj.GetType().GetFields())
            {
                var toField = GetType().GetField(fi.Name);
                if (toField != null) toField.SetValue(this, fi.GetValue(obj));
            }
            foreach (var pi in obj.GetType().GetProperties())
            {
                var toProperty = GetType().GetProperty(pi.Name);
                if (toProperty != null && toProperty.CanWrite) toProperty.SetValue(this, pi.GetValue(obj));
            }
        }

        public virtual void FromXElement(XElement el)
        {
            Console.WriteLine("FROM NODE:{0}", el.Name);
            Bind(new XmlSerializer(GetType()).Deserialize(el.CreateReader()));
        }

        public virtual XElement ToXml()
        {
            var ser = new XmlSerializer(GetType());

            var doc = new XDocument();
            using (var w = doc.CreateWriter())
            {
                ser.Serialize(w, this);
            }

            var r = doc.Root;
            // This drops the xmlns:xsi and xmlns:xsd declarations the serializer adds, and also
            // any member mapped to an attribute on the root.
            r.RemoveAttributes();
            return r;
        }
    }
}
