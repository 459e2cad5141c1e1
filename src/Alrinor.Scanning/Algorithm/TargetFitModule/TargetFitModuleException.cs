namespace Alrinor.Scanning.Algorithm.TargetFitModule
{
   /// <summary>
   /// Target Fit Module Exception
   /// </summary>
   public class TargetFitModuleException : System.Exception
   {
      /// <summary>
      /// Error code
      /// </summary>
      private int errorCode;

      /// <summary>
      /// Initializes a new instance of the <see cref="TargetFitModuleException"/> class
      /// </summary>
      /// <param name="errorCode">The error code</param>
      /// <param name="message">The error message</param>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public TargetFitModuleException(int errorCode, string message)
         : base(message)
      {
         this.ErrorCode = errorCode;
      }

      /// <summary>
      /// Gets error code
      /// </summary>
      public int ErrorCode
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get 
         { 
            return this.errorCode; 
         }
         
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         private set 
         { 
            this.errorCode = value; 
         }
      }
   }
}
