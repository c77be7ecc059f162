using System.Collections.Generic;

/// <summary>
/// The recommended apps that RecommandHandler read, for the home page to show.
/// </summary>
public class RecommandModel
{
	public static List<FieldModel> fieldList = new List<FieldModel>();
}
