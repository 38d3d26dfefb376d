/*
 * Names easing curves as in and out pairs per curve family, after a single Linear curve.
 */
namespace Lanlezo.Util
{
    public enum EaseType
    {
        Linear = 0,     
        /// <summary>
        /// Only Linear is given a value. Each later member counts up by one, so SineIn is 1 and
        /// BounceOut is 20.
        /// </summary>
        SineIn,
        SineOut,        
        QuadIn,         
        QuadOut,        
        CubicIn,        
        CubicOut,       
        QuartIn,        
        QuartOut,       
        QuintIn,        
        QuintOut,       
        ExpoIn,         
        ExpoOut,        
        CircIn,         
        CircOut,        
        BackIn,         
        BackOut,        
        ElasticIn,      
        ElasticOut,     
        BounceIn,       
        BounceOut,      
    }
}
