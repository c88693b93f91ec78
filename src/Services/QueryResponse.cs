using System;
using System.Net;

namespace LanvaNix.Services
{
    public class QueryResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResponse"/> class.
        /// </summary>
        public QueryResponse()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResponse"/> class.
        /// </summary>
        /// <param name="error">Exception associated with the response.</param>
        public QueryResponse(Exception error)
        {
            Error = error;
        }

        public virtual Exception Error { get; private set; }

        public bool Success
        {
            get
            {
                return Error == null;
            }
        }

        /// <summary>
        /// Throws the provided exception if it exists.  This is to simplify the code path for scenarios where you want to 
        /// bubble the exception up the chain.
        /// </summary>
        /// <returns>The same response if no exception is found.</returns>
        public QueryResponse ThrowException()
        {
            if(Error != null) {
                throw Error;
            } else {
                return this;
            }
        }
    }

    public class HttpQueryResponse : QueryResponse
    {
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        public HttpQueryResponse()
        {
            StatusCode = HttpStatusCode.OK;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        /// <param name="error">Exception associated with the response.</param>
        public HttpQueryResponse(Exception error) : base(error)
        {
            StatusCode = HttpStatusCode.Continue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        /// <param name="exception">Exception associated with the response.</param>
        public HttpQueryResponse(Exception exception, HttpStatusCode statusCode) : base(exception)
        {
            StatusCode = statusCode;
        }
    }

    public class QueryResponse<T> : QueryResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanvaNix.Services.QueryResponse`1"/> class.
        /// </summary>
        /// <param name="result">Result.</param>
        public QueryResponse (T result)
        {
            Result = result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanvaNix.Services.QueryResponse`1"/> class.
        /// </summary>
        /// <param name="error">Exception. This is literally the exception that was the result of the network request.</param>
        public QueryResponse (Exception error) : base (error)
        {
            
        }

        public T Result { get; private set; }
    }

    public class HttpQueryResponse<T> : QueryResponse<T>
    {
        public HttpStatusCode StatusCode { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        /// <param name="result">Result.</param>
        public HttpQueryResponse(T result) : base(result)
        {
            StatusCode = HttpStatusCode.OK;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        /// <param name="error">Exception associated with the response.</param>
        public HttpQueryResponse(Exception error) : base(error)
        {
            StatusCode = HttpStatusCode.Continue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpQueryResponse"/> class.
        /// </summary>
        /// <param name="exception">Exception associated with the response.</param>
        public HttpQueryResponse(Exception exception, HttpStatusCode statusCode) : base(exception)
        {
            StatusCode = statusCode;
        }
    }
}
