/*
 * Stores connection settings as a ScriptableObject asset created from the editor's asset menu.
 * Address, port, server path, game name and an encryption flag are exposed through read-only
 * properties, so runtime code can read the serialized values but not change them.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "Server/Create bse server data")]
public class ServerData : ScriptableObject
{
    [SerializeField]
    private string adress = "mango.devs.example";
    /// <summary>
    /// Being a ushort, the port is limited to values from 0 to 65535.
    /// </summary>
    [SerializeField]
    private ushort port = 443;
    [SerializeField]
    private string serverPath = "/bottle/8719";
    [SerializeField]
    private string gameName = "hellomango";
    [SerializeField]
    private bool isEncrypted = true;

    public string Adress
    {
        get
        {
            return adress;
        }
    }

    public ushort Port
    {
        get
        {
            return port;
        }
    }

    public string ServerPath
    {
        get
        {
            return serverPath;
        }
    }

    public string GameName
    {
        get
        {
            return gameName;
        }
    }

    public bool IsEncrypted
    {
        get
        {
            return isEncrypted;
        }
    }
}
