namespace WebImageLib
{
    /// <summary>
    /// Callback given the max and count values.
    /// </summary>
    public delegate bool PageReadDelegate(int max,int count);
    
    public interface IWebImageLoader
    {
        
        /// <summary>
        /// The ref parameter counts lets the loader report a count back to the caller.
        /// </summary>
        WebImage[] GetImages(string query,int max,int start, ref int counts);
        
        PageReadDelegate OnPageRead
        {
            get;set;
        }   
        string SiteName
        {
            get;
        }
        bool IsStartAtEnable{get;}
    }
}
