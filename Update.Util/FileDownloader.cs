/*
 * Holds directory-name constants for the update tool and an HTTP downloader that saves one URL to
 * a local file. Download truncates the target and streams the whole response in a single request.
 * Download1 resumes from the existing file length, asking DownloadBlock for successive byte ranges
 * and appending each one. Both methods first fill in an unknown size with GetContentLength, use
 * the URL, path, size and user-data fields set by the constructor, and report through the two
 * events with that user data. Failures are written to the Windows event log and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace  AlvaLix.Update.Util
{
    public static class UpdateConsts
    {
        public static readonly string TEMP_DIR = ".temp";
        public static readonly string LOG_DIR = "Logs";
        public static readonly string WORKSPACE_DIR = ".workspace";
        public static readonly string NSIS_DIR = "NSIS";
    }
}

namespace Utility
{
	public delegate void DownloadCompleteHandler(long filesize,long downloaded,object userdata);
	public class FileDownloader
	{
		/// <summary>
		/// Bytes requested per range by Download1; because the range end is inclusive, each request
		/// asks for up to one byte more than this.
		/// </summary>
		private const int BUFFERSIZE = 1024*128;

        /// <summary>
        /// Raised by Download1 after every block, including the final empty one, with the running
        /// byte count.
        /// </summary>
        public event DownloadCompleteHandler OnBlockDownloadComplete;
        public event DownloadCompleteHandler OnFileDownloadComplete;

		private string _fileurl;
		private string _savedfile;
		/// <summary>
		/// A negative value means the size is unknown; Download and Download1 then replace it with
		/// the server's content length.
		/// </summary>
		private long _filesize;
		private object _userdata;

		public FileDownloader(string fileurl,string savedfile,long filesize,object userdata){
			_fileurl = fileurl;
			_savedfile = savedfile;
			_filesize = filesize;
			_userdata = userdata;
		}

		/// <summary>
		/// Returns true on success and otherwise throws, so it never returns false.
		/// </summary>
		public bool Download(){

			FileStream savedstream = null;

			try
			{
				if( _filesize < 0 )
				{
					_filesize = GetContentLength();
				}

					string dir = Path.GetDirectoryName(_savedfile);
					if(!Directory.Exists(dir)){
						Directory.CreateDirectory(dir);
					}

                // FileMode.Create truncates any earlier partial file, so this path always restarts
                // from byte zero.
                savedstream = new FileStream(_savedfile, FileMode.Create, FileAccess.Write);

                DownloadFile(savedstream);

                savedstream.Close();
                savedstream = null;

                if (OnFileDownloadComplete != null)
                    OnFileDownloadComplete(_filesize, _filesize, _userdata);
                
			}catch(Exception e){
				// Logging failures are swallowed so that the download exception is the one
				// rethrown.
				try{
					EventLog.WriteEntry("filedownloader",e.ToString() + "\n" + _fileurl + "\n" + _savedfile);
				}catch{
				}
				throw e;
			}finally{
				if(savedstream != null)
					savedstream.Close();
			}
			
			return true;
		}

		/// <summary>
		/// Discards the result of Download, which only matters when it throws.
		/// </summary>
		public void DownloadFile(){
			Download();
		}

		/// <summary>
		/// Sends a full GET but reads only the Content-Length header, then closes the response
		/// without reading the body. ContentLength is -1 when the server sends no length.
		/// </summary>
		private long GetContentLength()
		{
			HttpWebRequest httpReq = null;
			WebResponse httpRes = null;

			long totalLength = 0;
			
			try
			{
				httpReq = (HttpWebRequest) WebRequest.Create(_fileurl);
				httpReq.MaximumAutomaticRedirections=4;
				// This limit is in kilobytes, so a response whose headers exceed 4 KB fails.
				httpReq.MaximumResponseHeadersLength=4;
				httpReq.Credentials = CredentialCache.DefaultCredentials;
				// A null proxy sends the request straight to the server and ignores the system
				// proxy settings.
				httpReq.Proxy = null;
				httpRes = httpReq.GetResponse();

				totalLength = httpRes.ContentLength;
			}catch(Exception e){
				throw e;
			}finally{
				if( httpRes != null ){
					httpRes.Close();
				}
			}
			return totalLength;
		}

		/// <summary>
		/// Appends the bytes starting at offset downloaded, at most range+1 of them, and returns
		/// how many were written. A return of 0 tells Download1 to stop.
		/// </summary>
		private long DownloadBlock(long downloaded,long size,int range,Stream savedstream)
		{
			int received = 0;
			int current = 0;
			int readbuff = 4096;
			// Once the known size is reached, the Download1 loop ends without making another
			// request.
			if(downloaded == size){
				return received;
			}
			HttpWebRequest httpReq = null;
			HttpWebResponse httpRes = null;
            Stream receiveStream = null;
			try
			{
				httpReq = (HttpWebRequest) WebRequest.Create(_fileurl);
				httpReq.MaximumAutomaticRedirections=4;
				httpReq.MaximumResponseHeadersLength=4;
				httpReq.Credentials = CredentialCache.DefaultCredentials;
				httpReq.Proxy = null;
				
                // The AddRange end is inclusive: with downloaded 0 and range 131072 it asks for
                // bytes 0-131072, which is 131073 bytes, so the next block starts at 131073 with
                // no gap. Near the end an open range fetches the rest; for a size of 300000 the
                // third call asks from 262146 and receives 37854 bytes.
                long end = downloaded + range;
				if( end > size )
                    httpReq.AddRange((int)downloaded);
                else
                    httpReq.AddRange((int)downloaded, (int)end);

				httpRes = (HttpWebResponse) httpReq.GetResponse();

				receiveStream = httpRes.GetResponseStream();

				byte[] readData = new Byte[readbuff];

                do
                {
                    received = receiveStream.Read(readData, 0, readbuff);
                    if (received > 0)
                    {
                        savedstream.Write(readData, 0, received);
                        // Each chunk is flushed so the bytes counted so far are also on disk when
                        // the next block starts or a later run resumes.
                        savedstream.Flush();
                    }else if( received == 0)
                    {
                        savedstream.Flush();
                    }
                    current += received;
                }
                while (received > 0);
			}catch(Exception e){
				throw e;
			}finally{
				if( receiveStream != null)
					receiveStream.Close();
				if( httpRes != null )
					httpRes.Close();
				// Aborting the request releases the connection even when the body was not fully
				// read.
				if( httpReq != null )
					httpReq.Abort();
			}
			return current;
		}

		/// <summary>
		/// Sends one request with no Range header and streams the whole body in 32 KB chunks until
		/// Read returns 0.
		/// </summary>
		private void DownloadFile(Stream savedstream){

			int read = 0;
			int readbuffer = 32*1024;

			HttpWebRequest httpReq = null;
			HttpWebResponse httpRes = null;
			Stream receiveStream = null;

			try{
				httpReq = (HttpWebRequest) WebRequest.Create(_fileurl);
				httpReq.MaximumAutomaticRedirections=4;
				httpReq.MaximumResponseHeadersLength=4;
				httpReq.Credentials = CredentialCache.DefaultCredentials;
				httpReq.Proxy = null;
				
				httpRes = (HttpWebResponse) httpReq.GetResponse();
				receiveStream = httpRes.GetResponseStream();

				byte[] readData = new Byte[readbuffer];
				
				do
				{
					read = receiveStream.Read(readData,0,readbuffer);
					if(read > 0){
						savedstream.Write(readData,0,read);
					}
				}
				while( read > 0 );				
			}catch(Exception e){
				throw e;
			}finally{
				if(receiveStream != null)
					receiveStream.Close();
				if(httpRes!=null)
					httpRes.Close();
				if(httpReq != null)
					httpReq.Abort();
			}
		}
        /// <summary>
        /// Resumable variant that treats an existing file as the first part of the download and
        /// extends it in place.
        /// </summary>
        public bool Download1()
        {
            FileStream savedstream = null;
            long downloaded = 0;
            try
            {
                if (_filesize < 0)
                {
                    _filesize = GetContentLength();
                }

                if (File.Exists(_savedfile))
                {
                    FileInfo fi = new FileInfo(_savedfile);
                    downloaded = fi.Length;
                    // A file already at full size is reported complete without any download
                    // request.
                    if (downloaded == _filesize)
                    {
                        if (OnFileDownloadComplete != null)
                            OnFileDownloadComplete(_filesize, downloaded, _userdata);
                        return true;
                    }
                }
                else
                {
                    string dir = Path.GetDirectoryName(_savedfile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }

                // Append mode puts writes after the existing bytes, which matches the offset
                // downloaded that each range request starts from.
                savedstream = new FileStream(_savedfile, FileMode.Append, FileAccess.Write);

                long received;

                do
                {
                    received = DownloadBlock(downloaded, _filesize, BUFFERSIZE, savedstream);
                    downloaded += received;
                    if (OnBlockDownloadComplete != null)
                        OnBlockDownloadComplete(_filesize, downloaded, _userdata);
                }
                while (received != 0);

            }
            catch (Exception e)
            {
                try
                {
                    EventLog.WriteEntry("filedownloader", e.ToString() + "\n" + _fileurl + "\n" + _savedfile);
                }
                catch
                {
                }
                throw e;
            }
            finally
            {
                if (savedstream != null)
                    savedstream.Close();
                
                // savedstream is not set to null after Close, so a non-null value here means the
                // file was opened. Completion fires only when the counted bytes equal the size,
                // and this check also runs while an exception is propagating.
                if (savedstream != null && _filesize == downloaded && OnFileDownloadComplete != null)
                    OnFileDownloadComplete(_filesize, downloaded, _userdata);
            }
            return true;
        }
	}
}
