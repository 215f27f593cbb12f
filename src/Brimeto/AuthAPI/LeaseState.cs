namespace Brimeto.AuthAPI
{
    /// <summary>
    /// The outcome of a licence check.
    /// </summary>
    public class LeaseState
    {
        public LeaseState(bool mayUse, string message)
        {
            MayUse = mayUse;
            Message = message;
        }

        /// <summary>
        /// True only for a lease that is signed by the product's key, names the product and has not
        /// expired.
        /// </summary>
        public bool MayUse { get; }

        /// <summary>
        /// Says why the product may or may not be used.
        /// </summary>
        public string Message { get; }
    }
}
