namespace MyCatVsZombies
{
    /// <summary>
    /// Names the texture parts for other cats, fourteen members valued 0 to 13.
    /// </summary>
    public enum eeOtherCatsTex
    {
        /// <summary>
        /// Values match the trailing comments only while the declared order is kept.
        /// </summary>
        face,       // 0
        body,       // 1
        tail,       // 2
        eyePatchL,  // 3
        eyePatchR,  // 4
        headStripe, // 5
        justNose,   // 6
        glasses,    // 7
        legL,       // 8
        legR,       // 9
        bodyH,      // 10
        Revolver,   // 11
        shot,        // 12
        flash        // 13
    }
}
