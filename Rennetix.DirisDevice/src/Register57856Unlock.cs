namespace Rennetix.DirisDevice
{
    /// <summary>
    /// The two words written to the unlock register before a protected write.
    /// </summary>
    public enum Register57856Unlock
    {
        VALID_UNLOCK_REGISTER_VALUE_LOWER = 0x1AA9,
        VALID_UNLOCK_REGISTER_VALUE_UPPER = 0x0000
    }
}
