namespace WebImageLib
{
    /// <summary>
    /// Callback given the max and count values.
    /// </summary>
    public delegate bool PageReadDelegate(int max,int count);
    
    public interface IWebImageLoader
    {
        
        /// <summary>
        /// The out parameter count gives the caller the total hit count reported by the site.
        /// </summary>
        WebImage[] GetImages(string query,int max,int start, out int count);
        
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
