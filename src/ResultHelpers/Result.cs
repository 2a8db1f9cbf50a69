/*
 * Wraps an operation's outcome as either data or an Error, so network code can return failures as
 * values instead of throwing. Result<TData> holds one or the other, fixed once by its
 * constructors, and the non-generic Result is the data-less case built on Result<bool>.
 */
using System;

namespace Patriot.ResultHelpers
{
    /// <summary>
    /// Exception is filled only by callers that caught one; otherwise it stays null.
    /// </summary>
    public class Error
    {
        public ErrorCode ErrorCode { get; set; }
        public string Name { get; set; }
        public string Details { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// On success Error stays null; on failure Data keeps default(TData).
    /// </summary>
    public class Result<TData>
    {
        public bool Success { get; }
        public bool Failure => !Success;
        public TData Data { get; }
        public Error Error { get; }

        public Result(TData data)
        {
            Success = true;
            Data = data;
        }

        public Result(Error error)
        {
            Success = false;
            Error = error;
        }

        /// <summary>
        /// T is independent of TData, so any closed type can build any other, which is why callers
        /// write Result&lt;bool&gt;.Ok&lt;long&gt;(...) just to reach this factory.
        /// </summary>
        public static Result<T> Ok<T>(T data)
        {
            return new Result<T>(data);
        }

        public static Result<T> Fail<T>(Error error)
        {
            return new Result<T>(error);
        }

        public static Result<T> Fail<T>(ErrorCode errorCode, string name, string details = null, Exception ex = null)
        {
            return new Result<T>(new Error { ErrorCode = errorCode, Name = name, Details = details, Exception = ex });
        }

        /// <summary>
        /// Failure factories of this closed type, for callers that write Result&lt;T&gt;.Fail(...)
        /// without a type argument.
        /// </summary>
        public static Result<TData> Fail(Error error)
        {
            return new Result<TData>(error);
        }

        /// <summary>
        /// Same fields as the generic overload above, but typed to this closed type, e.g.
        /// Result&lt;Unit&gt;.Fail(code, name).
        /// </summary>
        public static Result<TData> Fail(ErrorCode errorCode, string name, string details = null, Exception ex = null)
        {
            return new Result<TData>(new Error { ErrorCode = errorCode, Name = name, Details = details, Exception = ex });
        }
    }

    /// <summary>
    /// Success carries Data true and failure leaves it false, and because it derives from
    /// Result&lt;bool&gt; a Result fits wherever Result&lt;bool&gt; is expected.
    /// </summary>
    public class Result : Result<bool>
    {
        public Result() : base(true)
        {
        }

        public Result(Error error) : base(error)
        {
        }

        public static Result Ok()
        {
            return new Result();
        }

        public static Result Fail(Error error)
        {
            return new Result(error);
        }

        public static Result Fail(ErrorCode errorCode, string name, string details = null, Exception ex = null)
        {
            return new Result(new Error { ErrorCode = errorCode, Name = name, Details = details, Exception = ex });
        }
    }
}
