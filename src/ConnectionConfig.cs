/*
 * Serializable settings for one server connection, which ConnectionHandler.Init reads to build its
 * client.
 */
using System;

[System.Serializable]
public class ConnectionConfig {

	public string host;
	public ushort port;
	public bool isEncrypted;
	public string path;
	public bool isProductionServer;
	public bool httpModel;

	public ConnectionConfig() {}

	public ConnectionConfig(
		string host, 
		ushort port, 
		bool isEncrypted,
		string path,
        bool useEndpointSchemeName = false,
        bool urlEscape = false
	) {
		this.host = host;
		this.port = port;
		this.isEncrypted = isEncrypted;
		this.path = path;
        // The useEndpointSchemeName argument sets isProductionServer, which picks the byte table
        // ConnectionHandler hands to the client.
        this.isProductionServer = useEndpointSchemeName;
	}
}
