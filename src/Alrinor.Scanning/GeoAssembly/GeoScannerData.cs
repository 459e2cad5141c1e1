/*
 * Reads projects, scan worlds, scan results and their line or image data from a scan store.
 * Connect or SetScanStore must run first, because every other method goes through the scanStore
 * field. The result queries fetch all results of one project and scan world, keep one result type
 * and order them by End. The data methods take such a result and decode its lines or pictures from
 * the store's blobs.
 */
using System;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.GeoAssembly
{
    public class GeoScannerData
    {
        /// <summary>
        /// Null until Connect succeeds or SetScanStore runs, so calling any query before then
        /// throws a NullReferenceException.
        /// </summary>
        private IScanStore scanStore;

        /// <summary>
        /// Returns false and leaves the current store unchanged when basePath is not an existing
        /// directory. Otherwise it builds a file-system store inside a thread-safe wrapper, inside
        /// a service. The data path is set for internal memory before that location is attached.
        /// </summary>
        public bool Connect(string basePath)
        {
            if (System.IO.Directory.Exists(basePath))
            {
                ScanStoreImplThreadSafe scanStoreImplThreadSafe = new ScanStoreImplThreadSafe(new ScanStoreImpl(new FileSystemManager()));
                scanStoreImplThreadSafe.InitDataPath(StorageLocation.InternalMemory, basePath, true);
                scanStoreImplThreadSafe.AttachLocation(StorageLocation.InternalMemory);

                this.scanStore = new ScanStoreService(scanStoreImplThreadSafe);
                
                return true;
            }

            return false;
        }

        internal void SetScanStore(string location)
        {
            scanStore = ScanStoreFactory.Create(location);
        }


        public string GetChallengeForAuthentication()
        {
            return scanStore.GetChallengeForAuthentication();
        }

        public ProjectInfo[] GetProjects()
        {
            var prj = scanStore.GetProjects();
            return prj.ToArray();
        }

        public Setup[] GetScanWorlds(Guid projectId)
        {
            var prj = scanStore.GetProject(projectId);
            return prj.Setups.ToArray();
        }

        public RangeScanResult[] GetScanResults(Guid projectId, Guid scanWorldId)
        {
            var allResults = scanStore.GetResults(projectId, scanWorldId);
            // Keeps only range results that have at least one scanned line and are not in image
            // mode, with the earliest End first. For example, results ending at 5 and 2 come back
            // in the order 2, 5.
            return allResults
                .Where(result => result is RangeScanResult && ((RangeScanResult)result).NumScannedLines > 0 && ((RangeScanResult)result).ScanMode != ScanMode.Image)
                .OrderBy(result => result.End)
                .Select(result => result as RangeScanResult)
                .ToArray();
        }

        public ImageScanResult[] GetImageResults(Guid projectId, Guid scanWorldId)
        {
            var allResults = scanStore.GetResults(projectId, scanWorldId);
            return allResults
                .Where(result => result is ImageScanResult)
                .OrderBy(result => result.End)
                .Select(result => result as ImageScanResult)
                .ToArray();
        }

        public Result[] GetResults(Guid projectId, Guid scanWorldId)
        {
            var allResults = scanStore.GetResults(projectId, scanWorldId);
            return allResults.ToArray();
        }

        public void GetTargetData(TargetScanResult scanResult, int face, int[] lineNumber, out Measurement.IDecompressedLine[] decompressedLine, string responseKey)
        {
            var Options = new Tuple<bool, bool, bool, int>(false, false, false, 3);
            Measurement.IDecompressedLine[] temp = scanStore.GetLines(scanResult, face, Options, responseKey, true).ToArray<Measurement.IDecompressedLine>();

            decompressedLine = new Measurement.IDecompressedLine[lineNumber.Length];

            for (int i = 0; i < lineNumber.Length; i++)
            {
                decompressedLine[i] = temp[lineNumber[i]];
            }
        }

        /*
        ** Instead of using scanStore.GetLines(), GetScanData() retrieves lines one at a time using scanStore.GetLineStream()
        ** so that memory usage of GetScanData() will not build up during subsequent calls.
        */
        public void GetScanData(ScanResult scanResult, int[] lineNumber, out Measurement.IDecompressedLine[] decompressedLine, string responseKey)
        {
            // One blob handle serves every requested line and is closed only after the loop.
            Guid scanBlobId = scanStore.OpenScanBlob(scanResult.ProjectId, scanResult.Id);
            decompressedLine = new Measurement.IDecompressedLine[lineNumber.Length];

            for (int i = 0; i < lineNumber.Length; i++)
            {
                // A new decompressor is made for each line, so each output element is its own
                // object. ReadLine must fill it before DecodeLine can run.
                Measurement.IDecompressedLine temp = Measurement.DecompressedLineFactory.Create(scanResult.BinaryType, scanResult.NumEl, scanResult.NumReturns, responseKey);
                var inputStream = scanStore.GetLineStream(scanBlobId, lineNumber[i]);
                ((Measurement.ILineDecompressor)temp).ReadLine(inputStream);
                // The line stream is released as soon as its bytes are read, so only one stream is
                // open at a time.
                inputStream.Dispose();
                ((Measurement.ILineDecompressor)temp).DecodeLine(true);
                decompressedLine[i] = temp;
            }
            scanStore.CloseScanBlob(scanBlobId);
        }

        public void GetImageData(ImageScanResult scanResult, int imageNumber, out Measurement.BitmapImage imageBmp)
        {
            // imageNumber indexes Pictures directly. The decoder type is chosen from the binary
            // type of that picture's blob.
            var blobStream = scanStore.GetBlobSliceStream(scanResult.ProjectId, scanResult.Pictures[imageNumber].Blob.BlobSliceId);
            var imageDecoder = Measurement.BlobSliceDecoderFactory.Create<Measurement.IImageBlobSliceDecoder>(blobStream, scanResult.Pictures[imageNumber].Blob.BinaryType);
            imageBmp = imageDecoder.Decode();
            blobStream.Close();
        }

        public void GetImageBitmapArray(ImageScanResult scanResult, int imageNumber, out byte[,,] byteArray)
        {
            Measurement.BitmapImage img;
            GetImageData(scanResult, imageNumber, out img);
            // The array is indexed [row, column, channel], but GetPixel takes (column, row). For
            // example, pixel x=10, y=3 lands in byteArray[3, 10, 0..2] as R, G, B.
            byteArray = new byte[img.Height, img.Width, 3];
            byte R, G, B;
            for (int i = 0; i < img.Width; i++)
                for (int j = 0; j < img.Height; j++)
                {
                    img.GetPixel(i, j, out R, out G, out B);
                    byteArray[j, i, 0] = R;
                    byteArray[j, i, 1] = G;
                    byteArray[j, i, 2] = B;
                }
        }

        public void GetImageJpegPath(ImageScanResult scanResult, int imageNumber, out string tempFilePath)
        {

            var blobStream = scanStore.GetBlobSliceStream(scanResult.ProjectId, scanResult.Pictures[imageNumber].Blob.BlobSliceId);
            var imageDecoder = Measurement.BlobSliceDecoderFactory.Create<Measurement.IImageBlobSliceDecoder>(blobStream, scanResult.Pictures[imageNumber].Blob.BinaryType);
            var jpgStream = imageDecoder.GetJPEGStream();

            // Output goes to a fixed folder that is created if it is missing.
            if (!System.IO.Directory.Exists(@"C:\temp\"))
            {
                System.IO.Directory.CreateDirectory(@"C:\temp\");
            }
            // The file is named after the blob slice id, so asking for the same picture again
            // overwrites its earlier file.
            tempFilePath = string.Format("C:\\temp\\{0}.jpg", scanResult.Pictures[imageNumber].Blob.BlobSliceId);
            var writeStream = System.IO.File.Create(tempFilePath, (int)jpgStream.Length);
            byte[] outbuffer = new byte[jpgStream.Length];
            jpgStream.Read(outbuffer, 0, outbuffer.Length);
            writeStream.Write(outbuffer, 0, outbuffer.Length);
            writeStream.Close();
            jpgStream.Close();
            blobStream.Close();
        }

        public TargetScanResult[] GetTargetResults(Guid projectId, Guid scanWorldId)
        {
            var allResults = scanStore.GetResults(projectId, scanWorldId);
            // Unlike the other queries, this one puts the latest End first, and it keeps only
            // target results that have scanned lines.
            return allResults
                .Where(result => result is TargetScanResult && ((TargetScanResult)result).NumScannedLines > 0)
                .OrderByDescending(result => result.End)
                .Select(result => result as TargetScanResult)
                .ToArray();
        }
    }
}
