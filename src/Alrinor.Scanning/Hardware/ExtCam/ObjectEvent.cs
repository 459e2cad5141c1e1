/*
 * Names the event codes an external camera device reports, with storage volume, folder and item
 * changes under 0x02xx values and device state events such as shutdown and capture error under
 * 0x03xx.
 */
namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// Backed by uint so raw unsigned codes cast directly to members; an unlisted code still casts
    /// without error but matches no name.
    /// </summary>
    public enum ObjectEvent : uint
    {
        /// <summary>
        /// Zero is the enum's default, so an unset field reads as this member.
        /// </summary>
        ObjectEvent_Non = 0x0000,                                             ///	Non event. 
        /// <summary>
        /// Lowest value of the object-event range, below every specific object event.
        /// </summary>
        ObjectEvent_All = 0x0200,                                             ///	This event is refered to the Device object.
        ObjectEvent_VolumeInfoChanged = 0x0201,                               ///	This event is refered to the Device object.
        ObjectEvent_VolumeUpdateItems = 0x0202,                               ///	This event is refered to the Device object.
        ObjectEvent_FolderUpdateItems = 0x0203,                               ///	This event is refered to the Device object.
        ObjectEvent_DirItemCreated = 0x0204,                                  ///	This event is refered to the Device object.
        ObjectEvent_DirItemRemoved = 0x0205,                                  ///	This event is refered to the Device object.
        ObjectEvent_DirItemInfoChanged = 0x0206,                              ///	This event is refered to the Device object.
        ObjectEvent_DirItemContentChanged = 0x0207,                           ///	This event is refered to the Device object.
        ObjectEvent_DirItemRequestTransfer = 0x0208,                          ///	This event is refered to the Device object.
        ObjectEvent_DirItemRequestTransferDT = 0x0209,	                      ///	This event is refered to the Device object.
        ObjectEvent_DirItemCancelTransferDT = 0x020A,                         ///	This event is refered to the Device object.
        /// <summary>
        /// No member holds 0x020B, so that code matches no name.
        /// </summary>
        ObjectEvent_VolumeAdded = 0x020C,                                     ///	This event is referenced to the Device object. 
        ObjectEvent_VolumeRemoved = 0x020D,                                   ///	This event is referenced to the Device object. 
        /// <summary>
        /// State events use a separate range above every object event.
        /// </summary>
        StateEvent_Shutdown = 0x0301,                                         ///	This event is refered to the Device object. 	
        StateEvent_CaptureError = 0x0305,                                     ///	This event is refered to the Device object.  
    }
}
