using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the list of recommended apps from the update host into RecommandModel.fieldList.
/// </summary>
public class RecommandHandler
{
	/// <summary>
	/// An aeconfig document with one element per app, FieldModel's names as its attributes. On an
	/// error the list stays empty.
	/// </summary>
	public static void ObtainRecommand()
	{
		List<FieldModel> fields = new List<FieldModel>();
		try
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.Load("http://updates.example/update/recommand.xml");
			XmlNode configNode = xmldoc.SelectSingleNode("aeconfig");
			foreach (XmlNode node in configNode.ChildNodes)
			{
				XmlElement config = node as XmlElement;
				if (config == null)
				{
					continue;
				}
				FieldModel field = new FieldModel();
				field.id = config.GetAttribute("id");
				field.name = config.GetAttribute("name");
				field.icon = config.GetAttribute("icon");
				field.icon2 = config.GetAttribute("icon2");
				field.description = config.GetAttribute("description");
				field.type = config.GetAttribute("type");
				field.url = config.GetAttribute("url");
				fields.Add(field);
			}
		}
		catch (Exception e)
		{
			Debug.Log("Load xml error: " + e.Message);
			fields.Clear();
		}
		RecommandModel.fieldList = fields;
	}
}
