using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Mapi;

namespace EvviNor.Base;

// Members that only EvviNor.CDravilixEWSManager, which derives from this base, holds.
internal abstract partial class CDravilixEWSManager
{
    public abstract unsafe bool InitializeExchangeCredentials(byte* strError);
    public abstract unsafe EmailMessage GetEmailMessage(string strItemId, PropertySet pPropertySet, int* iBackOfMiliSecond, byte* strError);
    public abstract unsafe Item GetNotesItem(string strItemId, byte* strError);
    public abstract unsafe Item GetContactItem(string strItemId, byte* strError);
    public abstract unsafe Item GetTaskItem(string strItemId, byte* strError);
    public abstract unsafe Item GetJournalItem(string strItemId, byte* strError);
    public abstract unsafe MapiMessage GetMapiMessageByItem(Item pItem, byte* strError);
    public abstract void FillItemAttachment(Item pItem, MapiAttachmentCollection pAttachments);
    public abstract void FillItemProperties(Item pItem, MapiPropertyCollection pProperties, string strMessageClass);
}
