/*
 * Pairs a pool contract with the contract for its pooled items. Each item holds a reference to its
 * owning pool and receives callbacks for generate, get, return and terminate.
 */
namespace Lanlezo.Util
{
    public interface IPoolBase
    {
        /// <summary>
        /// The pool methods take object rather than a generic type, so the compiler cannot check
        /// the item type.
        /// </summary>
        void                    Return(object item);
        void                    Terminate(object item);
        bool                    Contains(object item);        
    }

    public interface IPoolObject
    {       
        #region Properties
        IPoolBase               OwnPool { get; set; }
        #endregion  // Properties

        void                    OnGenerate();
        void                    OnGet();                                  
        void                    OnReturn();
        void                    OnTerminate();                                          
    }
}
