namespace QUAROLIX
{
    /// <summary>
    /// Sizes and counts shared by the QUAROLIX display helpers.
    /// </summary>
    public static class GenericConstants
    {
        public const int SIZE_IN_BYTES_2048 = 2048;
        public const int kINTEGER_2 = 2;
    }
}
