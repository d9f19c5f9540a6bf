using System.Collections.Generic;

namespace SylaDor.Entities.IM
{
    /// <summary>
    /// Default is Message. FileTransfer has no comment, and ContactList carries the whole list
    /// rather than one change.
    /// </summary>
    public enum ConversationPartType
    {
        Message,                //Chat Message
        StatusChange,           //Contact's New Status 
        AuthorizationRequest,   //Authorization Request
        AuthorizationReply,     //Authorization Response
        ContactListChange,      //Update to the Contact List (Add, Remove, Edit etc)
        ContactDetails,         //Details about a contact
        FileTransfer,
        ContactList             //Full Contact List Data Structure
    }
}
