namespace Lannovia.Gartetec.Core.Business {

    /// <summary>
    /// Base class of the business layer classes.
    /// </summary>
    public abstract class BizObject {
    }
}
