/*
 * Parses XML made of sentence elements, each with an id attribute and child elements named by
 * language code, into a dictionary from lowercased id to text. Text in the chosen language always
 * wins, and English text is used only where the chosen language has none.
 */
using System.Collections.Generic;
using System.Xml;

public class LocalizationModel
{
    /// <summary>
    /// Fallback language, whose text never replaces an entry that already exists.
    /// </summary>
    private readonly string DEFAULT_LANGUAGE_ID = "en";

    private string languageId;
    /// <summary>
    /// Keys are lowercased ids, which makes lookups case-insensitive.
    /// </summary>
    private Dictionary<string, string> lockits = new Dictionary<string, string>();
    public LocalizationModel (string languageId)
    {
        this.languageId = languageId;
    }

    /// <summary>
    /// Entries build up across calls; nothing is cleared before parsing.
    /// </summary>
    public void Setup(string xmlString)
    {
        using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(xmlString)))
        {
            while (reader.Read())
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    if(reader.Name == "sentence")
                    {
                        string id = reader.GetAttribute("id");
                        bool consumed = false;
                        // The loop reads the next node unless the last step already moved past an
                        // element, and it ends at the closing sentence tag. Example, with language
                        // "de": in <en>Hello</en><de>Hallo</de>, "Hello" is added first and then
                        // overwritten by the forced "Hallo"; in the reverse order, "Hallo" is
                        // added first and the unforced "Hello" is skipped.
                        while ((consumed || reader.Read()) && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == "sentence"))
                        {
                            consumed = false;
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // When the chosen language is "en" itself, this branch matches
                                // first, so its text is stored forced.
                                if (reader.Name == languageId)
                                {
                                    // ReadElementContentAsString moves the reader past the
                                    // element, so the next node is examined without another Read.
                                    AddLockit(id, reader.ReadElementContentAsString());
                                    consumed = true;
                                }
                                
                                else if(reader.Name == DEFAULT_LANGUAGE_ID)
                                {
                                    AddLockit(id, reader.ReadElementContentAsString(), false);
                                    consumed = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty or null ids and values are ignored. With force false, an existing entry for the id is
    /// kept.
    /// </summary>
    public void AddLockit(string id, string value, bool force = true)
    {
        if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(value))
        {
            if (force || !lockits.ContainsKey(id.ToLower()))
            {
                // Turns the two-character sequence backslash-n in the XML text into a real line
                // break.
                lockits[id.ToLower()] = value.Replace("\\n", "\n");
            }
        }
    }

    public string GetLockit (string id)
    {
        string value;
        if (lockits != null && lockits.TryGetValue (id.ToLower (), out value)) 
        {
            return value;
        }
        // Example: a missing id "Title" gives "#Title".
        return "#" + id;
    }

    public string LanguageId
    {
        get
        {
            return languageId;
        }
    }
}
