/*
 * Log categories; LogMessager writes the name in brackets before each message.
 */
namespace GameLogic
{
    public enum LogMessageType
    {
        StateMachine,
        Test
    }
}
