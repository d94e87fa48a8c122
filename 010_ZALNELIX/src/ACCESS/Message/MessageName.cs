/*
 * Message name enum holding only NONE, its zero and default value.
 */
namespace ACCESS.Message {
    public enum MessageName {
        NONE = 0
    }
}
