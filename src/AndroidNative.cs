/// <summary>
/// Integer enumerations shared by the native plugin wrappers to name event kinds, result codes,
/// states and options. A member without an explicit value takes the next number after the one above
/// it, so here STARTED is 1, FINISHED 2, CNACELED 3 and FAILED 4. Inserting or reordering a member
/// shifts every later value, which changes what any stored or exchanged integer means.
/// </summary>
public enum AN_SoomlaEventType
{
    SOOMLA_EVENT_STARTED = 1,
    SOOMLA_EVENT_FINISHED,
    SOOMLA_EVENT_CNACELED,
    SOOMLA_EVENT_FAILED
}
/// <summary>
/// Counting starts at 1, so a field left at its default reads as 0, which matches no provider.
/// </summary>
public enum AN_SoomlaSocialProvider
{
    FACEBOOK = 1,
    TWITTER,
    GOOGLE,
    INSTAGRAM
}
/// <summary>
/// Yes is 0 and No is 1, the reverse of the usual true-as-1 convention, so convert by member name
/// rather than by numeric value.
/// </summary>
public enum AN_Bool
{
    Yes,
    No
}
public enum AN_CameraCaptureType
{
    Thumbnail,
    FullSizePhoto
}
public enum AN_InAppType
{
    Consumable,
    NonConsumable,
    Subscription
}
public enum AN_LicenseRequestResult
{
    RESULT_LICENSED,
    RESULT_RETRY,
    RESULT_NOT_LICENSED,
    ERROR_CHECK_IN_PROGRESS,
    ERROR_INVALID_PACKAGE_NAME,
    ERROR_INVALID_PUBLIC_KEY,
    ERROR_MISSING_PERMISSION,
    ERROR_NON_MATCHING_UID,
    ERROR_NOT_MARKET_MANAGED,
    ERROR_UNKNOWN
}
/// <summary>
/// Granted is 0 and denied is -1, so compare against the named members rather than testing for a
/// positive value.
/// </summary>
public enum AN_PermissionState
{
    PERMISSION_GRANTED,
    PERMISSION_DENIED = -1
}
public enum AN_PlusBtnAnnotation
{
    ANNOTATION_NONE,
    ANNOTATION_BUBBLE,
    ANNOTATION_INLINE
}
public enum AN_PlusBtnSize
{
    SIZE_SMALL,
    SIZE_MEDIUM,
    SIZE_TALL,
    SIZE_STANDARD
}
public enum AN_PushNotificationService
{
    Google,
    OneSignal,
    Parse
}
/// <summary>
/// RESULT_OK is -1, RESULT_CANCELED 0 and RESULT_FIRST_USER 1, so a zero result means cancelled,
/// not success.
/// </summary>
public enum AdroidActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED,
    RESULT_FIRST_USER
}
public enum AndroidCameraImageFormat
{
    JPG,
    PNG
}
public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}
public enum AndroidMonth
{
    JANUARY,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER
}
public enum FB_AppRequestState
{
    Pending,
    Deleted
}
/// <summary>
/// Male is 1 and Female 2, so a default value of 0 names neither.
/// </summary>
public enum FB_Gender
{
    Male = 1,
    Female
}
public enum FB_HttpMethod
{
    GET,
    POST,
    DELETE
}
public enum FB_PermissionStatus
{
    Granted,
    Declined
}
public enum FB_ProfileImageSize
{
    large,
    normal,
    small,
    square
}
public enum FB_RequestActionType
{
    Send,
    AskFor,
    Turn,
    Undefined
}
public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER,
    FULL_BANNER,
    LEADERBOARD,
    MEDIUM_RECTANGLE
}
public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}
public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}
public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
}
/// <summary>
/// The members are listed in descending order, but their values are set explicitly: ALL_TIME is 2,
/// WEEK 1 and TODAY 0, whatever the order in the source.
/// </summary>
public enum GPBoardTimeSpan
{
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}
public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}
public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}
public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH
}
public enum GPLogLevel
{
    VERBOSE,
    INFO,
    WARNING,
    ERROR
}
/// <summary>
/// The codes run 0 to 7, then jump to 14 and 15, then to 2000 through 2003.
/// </summary>
public enum GP_AppStateStatusCodes
{
    STATUS_OK,
    STATUS_INTERNAL_ERROR,
    STATUS_CLIENT_RECONNECT_REQUIRED,
    STATUS_NETWORK_ERROR_STALE_DATA,
    STATUS_NETWORK_ERROR_NO_DATA,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED,
    STATUS_NETWORK_ERROR_OPERATION_FAILED,
    STATUS_DEVELOPER_ERROR,
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}
/// <summary>
/// After RESULT_RECONNECT_REQUIRED at 10001 the count continues, so RESULT_SIGN_IN_FAILED is 10002
/// and RESULT_INVALID_ROOM is 10008.
/// </summary>
public enum GP_GamesActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED,
    RESULT_FIRST_USER,
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED,
    RESULT_LICENSE_FAILED,
    RESULT_APP_MISCONFIGURED,
    RESULT_LEFT_ROOM,
    RESULT_NETWORK_FAILURE,
    RESULT_SEND_REQUEST_FAILED,
    RESULT_INVALID_ROOM
}
public enum GP_InvitationType
{
    INVITATION_TYPE_REAL_TIME,
    INVITATION_TYPE_TURN_BASED
}
public enum GP_QuestSortOrder
{
    SORT_ORDER_RECENTLY_UPDATED_FIRST,
    SORT_ORDER_ENDING_SOON_FIRST
}
public enum GP_QuestState
{
    STATE_UPCOMING = 1,
    STATE_OPEN,
    STATE_ACCEPTED,
    STATE_COMPLETED,
    STATE_EXPIRED,
    STATE_FAILED
}
/// <summary>
/// SELECT_COMPLETED_UNCLAIMED restarts the count at 101, which makes SELECT_ENDING_SOON 102.
/// </summary>
public enum GP_QuestsSelect
{
    SELECT_UPCOMING = 1,
    SELECT_OPEN,
    SELECT_ACCEPTED,
    SELECT_COMPLETED,
    SELECT_EXPIRED,
    SELECT_FAILED,
    SELECT_COMPLETED_UNCLAIMED = 101,
    SELECT_ENDING_SOON
}
public enum GP_RTM_MessageType
{
    Reliable,
    Unreliable
}
public enum GP_RTM_PackageType
{
    RELIABLE,
    UNRELIABLE
}
public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET,
    STATUS_INVITED,
    STATUS_JOINED,
    STATUS_DECLINED,
    STATUS_LEFT,
    STATUS_FINISHED,
    STATUS_UNRESPONSIVE
}
/// <summary>
/// ROOM_VARIANT_DEFAULT is -1, so the statuses after it run from 0 (INVITING) to 3 (ACTIVE).
/// </summary>
public enum GP_RTM_RoomStatus
{
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING,
    ROOM_STATUS_AUTO_MATCHING,
    ROOM_STATUS_CONNECTING,
    ROOM_STATUS_ACTIVE
}
