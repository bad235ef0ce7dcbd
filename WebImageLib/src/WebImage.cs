/*
 * Holds one search result's thumbnail, full-image and page addresses, an optional description and
 * pixel size, all fixed at construction. ThumbImg stays null until LoadThumbnail fetches the
 * thumbnail address over HTTP, reads the whole body into memory and decodes it into a bitmap. Any
 * exception raised inside its try block is caught and answered with a drawn 32x32 placeholder, and
 * the method returns false.
 */
using System;
using System.Drawing;
using System.Net;
using System.IO;

namespace WebImageLib
{
    public class WebImage
    {
        private string _thumbURI=null;
        private string _imageURI=null;
        private string _pagesURI=null;
        private string _desc=null;
        private int _width=0;
        private int _height=0;
        private Bitmap _thumbImg;
        /// <summary>
        /// Leaves the description null and the width and height zero.
        /// </summary>
        public WebImage(string thumbURI,string imageURI,string pageURI):
            this(thumbURI,imageURI,pageURI,null,0,0)
        {
        }
        public WebImage(string thumbURI,string imageURI,string pageURI,string desc,int width,int height)
        {
            _thumbURI=thumbURI;
            _imageURI=imageURI;
            _pagesURI=pageURI;
            _desc=desc;
            _width=width;
            _height=height;
            _thumbImg=null;
        }
        public string ThumbURI
        {
            get
            {
                return _thumbURI;
            }
        }
        public string ImageURI
        {
            get
            {
                return _imageURI;
            }
        }
        public string PagesURI
        {
            get
            {
                return _pagesURI;
            }
        }
        public string Description
        {
            get
            {
                return _desc;
            }
        }
        public int Width
        {
            get
            {
                return _width;
            }
        }
        public int Height
        {
            get
            {
                return _height;
            }
        }
        public Bitmap ThumbImg
        {
            get
            {
                return _thumbImg;
            }
        }
        
        /// <summary>
        /// Downloads ThumbURI into ThumbImg and returns true; on a request or read failure, or data
        /// that is no image, it stores a placeholder and returns false, so ThumbImg is non-null
        /// after either outcome.
        /// </summary>
        public bool LoadThumbnail()
        {
            // This call and the request setup run outside the try, so an exception
            // WebRequest.Create throws for a malformed address reaches the caller and no
            // placeholder is stored.
            HttpWebRequest request=(HttpWebRequest)WebRequest.Create(ThumbURI);
            
            request.KeepAlive=true;
            // The 3000 ms limit covers GetResponse; a slow server raises a WebException there,
            // which the catch below turns into the placeholder.
            request.Timeout=3000;
            request.UserAgent=
                "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; Google-TR-1)";
            
            byte[] image;

            HttpWebResponse response;
            BinaryReader reader;
            Graphics g;
            try
            {
                response=(HttpWebResponse)request.GetResponse();
                reader=new BinaryReader(response.GetResponseStream());
                // ContentLength is -1 when the response has no length header. In that case the
                // body is read in 4096-byte chunks until ReadBytes returns an empty array at end
                // of stream. For example, a 10000-byte body arrives as 4096, 4096 and 1808 bytes,
                // and the next empty read ends the loop.
                if(response.ContentLength>=0)
                    image=reader.ReadBytes((int)response.ContentLength);
                else
                {
                    MemoryStream buffer=new MemoryStream();
                    byte[] chunk;
                    while((chunk=reader.ReadBytes(4096)).Length>0)
                        buffer.Write(chunk,0,chunk.Length);
                    image=buffer.ToArray();
                }
                // Closing the reader closes the response, freeing its connection for the next
                // thumbnail.
                reader.Close();
                // The bitmap is copied, so ThumbImg does not need the stream once it is closed;
                // data that is no image throws here and gets the placeholder.
                MemoryStream s=new MemoryStream(image);
                Bitmap loaded=new Bitmap(s);
                _thumbImg=new Bitmap(loaded);
                loaded.Dispose();
                s.Close();
            }
            catch(Exception)
            {
                // The placeholder is a white square with a red border and red diagonals.
                // Coordinates 0 to 31 span all 32 pixels on each side.
                _thumbImg=new Bitmap(32,32,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                g=Graphics.FromImage(_thumbImg);
                g.FillRectangle(Brushes.White,0,0,31,31);
                g.DrawRectangle(Pens.Red,0,0,31,31);
                g.DrawLine(Pens.Red,0,0,31,31);
                g.DrawLine(Pens.Red,0,31,31,0);
                g.Dispose();

                return false;
            }
            
            return true;   
        }
        
    }
}
