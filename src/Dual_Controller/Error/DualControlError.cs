/*
 * Defines the numeric status and error codes shared across the controller, held in one nested enum
 * so callers can compare or report a single integer value. Codes are grouped by module through the
 * hex digit they use. General and start-up conditions use the small decimals 0 to 15, sub-module
 * codes step by 0x100, event-handler codes by 0x10000, packet codes by 0x100000 and network codes
 * by 0x1000000.
 */
namespace Dual_Controller.Error
{
    /// <summary>
    /// Serves only as a container for the enum and holds no state or behaviour.
    /// </summary>
    public class DualControlError
    {    
        /// <summary>
        /// Values are sequential within each group rather than single bits, so they must not be
        /// combined or tested with bitwise operators; for example 0x030000 equals 0x010000 OR
        /// 0x020000. Some members report a normal state rather than a failure, so a non-zero value
        /// is not an error by itself. The underlying type is int, and the largest value, 0xF000006,
        /// fits in it.
        /// </summary>
        public enum T_E_KM_ERROR
        {
            //success
            eKMERROR_SUCCESS = 0,
            /// <summary>
            /// Shares the value 0 with the success member, so converting 0 back to a name may give
            /// either one; compare by value, not by name.
            /// </summary>
            eKMERROR_NONE = eKMERROR_SUCCESS,

            //Errors during Application initialization
            eKMERROR_APPL_KMSDK_INIT_FAILED = 1,
            eKMERROR_APPL_MONITORDDCCISDK_INIT_FAILED = 2,
            eKMERROR_APPL_MEMORY_ALLOC_FAILED = 3,
            eKMERROR_FUNC_NOT_IMPLEMENTED = 4,

            //Network related errors
            eKMERROR_NW_SERVER_SOCKET_CREATE_FAILED = 5,
            eKMERROR_NW_SERVER_CONNECTION_SUCCESS = 6,

            //Error in DDCCI comamnd            
            eKMERROR_MONITOR_DDCI_INIT_FAILED = 7,

            eKMERROR_MONITOR_IS_NOT_LG_MONITOR = 8,
            eKMERROR_OS_IS_NOT_SUPPORTED_BY_APP = 9,
            
            eKMERROR_NO_COMM_CHANNEL_BY_SELECTED = 10,
            eKMERROR_SOURCE_IP_ADDRESS_IS_NULL = 11,
            eKMERROR_NO_SYSTEM_NETWORK_CONNECTION = 12,
            eKMERROR_SUBPC_ALREADY_CONNECTED = 13,
            eKMERROR_MASTER_PC_DOES_NOT_EXIST_IN_LIST = 14,
            eKMERROR_MASTER_PC_ALREADY_EXIST_IN_LIST = 15,

            //Error in various sub modules
            eKMERROR_KMMANAGER_INVALID_EVENT = 0x0100,
            eKMERROR_COMM_MANAGER_REGISTRATION_FAILED = 0x0200,
            eKMERROR_EVENT_MANAGER_REGISTRATION_FAILED = 0x0300,
            eKMERROR_MSG_QUEUE_MSG_SENDING_FAILED = 0x0400,
            eKMERROR_PACKET_COMPILATION_FAILED = 0x0500,
            eKMERROR_SUB_PC_ADDRESS_NOT_VALID = 0x0600,
            eKMERROR_SUB_PC_ADDRESS_ALREADY_EXIST = 0x0700,
            eKMERROR_SUB_PC_ADDRESS_NOT_EXIST = 0x0800,
            eKMERROR_SUBPC_NOT_REMOVED_AS_COUNT_IS_NOT_MAX = 0X0900,
            eKMERROR_NO_SUB_PC_EXIXT_IN_THE_MASTER = 0X0A00,
            eKMERROR_WINDOWS_SYSTEM_IS_LOCKED_FOR_EVENT = 0X0B00,
            eKMERROR_MASTER_PC_ADDRESS_ALREADY_EXIST = 0X0C00,
            eKMERROR_MASTER_PC_ADDRESS_NOT_VALID = 0X0D00,
            eKMERROR_SUB_PC_ADDRESS_EXIST_CONNECT = 0X0E00,

            //Error in event handler module
            eKMERROR_EH_INVALID_EVENT = 0x010000,
            eKMERROR_EH_INVALID_MOUSE_EVENT = 0x020000,
            eKMERROR_EH_INVALID_KEYBOARD_EVENT = 0x030000,
            eKMERROR_EH_INVALID_MOUSE_GRAB_EVENT = 0x040000,
            eKMERROR_EH_INVALID_KEYBOARD_GRAB_EVENT = 0x050000,
            eKMERROR_EH_SPECIAL_LOCK_EVENT = 0x060000,
            eKMERROR_EH_SPECIAL_CTRL_ALT_DEL_EVENT = 0x070000,
            eKMERROR_EH_CURRENT_OS_IS_WINDOWS_OS_EVENT = 0x080000,
            eKMERROR_EH_SPECIAL_EVENT_DOES_NOT_EXIST = 0x090000,
            /// <summary>
            /// From here to the end of the group, codes extend 0x090000 in its low digits instead
            /// of taking a new 0x10000 step.
            /// </summary>
            eKMERROR_EH_SPECIAL_HANGUEAL_KEY_EVENT = 0x090001,
            eKMERROR_EH_HOT_KEY_PRESSED_EVENT = 0x090002,
            eKMERROR_EH_NORMAL_HOT_KEY_PRESSED_EVENT = 0x090003,
            eKMERROR_EH_SPECIAL_WIN_KEY_PRESS_EVENT = 0x090004,

            //Error in packet manager module
            eKMERROR_PC_FORMAT_PACKET_FAILED = 0x100000,
            eKMERROR_PC_UNFORMAT_PACKET_FAILED = 0x200000,

            //Network related errors - KM Message for each Network Error
            eKMERROR_NW_SEREVER_REFUSED_CONNECTION = 0x1000000,
            eKMERROR_NW_SERVER_DOWN = 0x2000000,
            eKMERROR_NW_SERVER_NOT_RESPONDING = 0x3000000,
            eKMERROR_NW_CLIENT_DOWN = 0x4000000,
            eKMERROR_NW_CLIENT_NOT_RESPONDING = 0x5000000,
            eKMERROR_NW_AUTHENTICATION_FAILED = 0x6000000,
            eKMERROR_NW_DATA_SEND_FAILED = 0x7000000,
            eKMERROR_NW_DATA_RECEIVE_FAIILED = 0x8000000,
            eKMERROR_NW_NULL_BUFFER = 0x9000000,
            eKMERROR_NW_BIND_FAILED = 0xA000000,
            eKMERROR_NW_SERVER_ACCEPT_NEW_CONNECTION_FAILED = 0xB000000,
            eKMERROR_NW_MEMORY_RELEASE_FAILED = 0xC000000,
            eKMERROR_NW_SERVER_LISTEN_FAILED = 0xD000000,
            eKMERROR_NW_CLIENT_NOT_FOUND = 0xE000000,
            /// <summary>
            /// The network group has reached its last high digit, 0xF, so from here further codes
            /// count upward in the low digits from 0xF000000.
            /// </summary>
            eKMERROR_NW_SET_KEYBOARD_HOOKFAILED = 0xF000000,
            eKMERROR_NW_SET_MOUSE_HOOKFAILED = 0xF000001,
            eKMERROR_NW_CONNECTION_HAVE_NO_IPADDRESS = 0xF000002,
            eKMERROR_NW_CONNECTION_IS_ALIVE = 0xF000003,
            eKMERROR_NW_CONNECTION_IS_LOST = 0xF000004,
            eKMERROR_HOST_ADDRESS_IS_INVALID = 0xF000005,
            eKMERROR_HOST_TO_IP_CONVERSION_FAILED = 0xF000006,

        };
    }    
}
