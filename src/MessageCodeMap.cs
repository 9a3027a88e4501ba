/*
 * Maps protobuf message types to integer codes and back, so ConnectionHandler can tag outgoing
 * messages and a received code can be turned into a new message instance.
 */
using System;
using Com.Dorvoro.Roommultiplayer.Messages;
using Google.Protobuf;

public static class MessageCodeMap {
    private static BiDirectionalDictionary<Type, int> codeMap = new BiDirectionalDictionary<Type, int>();

    public static bool isInitialized = false;
    private const int PVP_MSG_OFFSET = 1000;

    public static void Init(Google.Protobuf.Reflection.FileDescriptor fileDescriptor) {
        // Init runs once: a non-empty map returns early and ignores any later fileDescriptor.
        if(!codeMap.IsEmpty()){
            return;
        }

        int code = 1;
        foreach(var x in MessagesReflection.Descriptor.MessageTypes){
            codeMap.Add(x.ClrType, code++);
        }

        if(fileDescriptor != null){
            code = 0;
            foreach(var x in fileDescriptor.MessageTypes){
                // Codes follow descriptor order: the main file's third type gets 3 and this file's
                // second type 1001, so reordering messages changes codes.
                codeMap.Add(x.ClrType, code + PVP_MSG_OFFSET);
                code ++;
            }
        }

        isInitialized = true;
    }
    
    public static int GetMessageCode(Type message) {
        return codeMap.GetValue(message);
    }

    public static IMessage GetMessageType(int code) {
        return (IMessage)Activator.CreateInstance(codeMap.GetKey(code));
    }
}
