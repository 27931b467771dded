namespace N_Presentation
{
    /// <summary>
    /// Kinds of tip message; NONE is one of the values, not a missing type.
    /// </summary>
    public enum MESSAGE_TYPE { CLEANER, ADVISOR, DESIGN_RETAINED, NONE, ATTENTION_NO_LINK};
}
