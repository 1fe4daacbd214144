// Stand-in for the Player.IO backend: the web API over HTTP on 127.0.0.1, in the format of the client's HTTP
// channel. A call is a POST to <address>/<method number> whose body is the serialized arguments (one zero byte when
// they are empty) and whose "playertoken" header names the session. The answer starts with a byte that says whether
// a session token follows (then a big-endian 16-bit length and the UTF-8 token), then 1 and the serialized output,
// or 0 and the serialized error (error code and message).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOServer.WebApi
{
	public class WebApiServer
	{
		/// <summary>One call being answered: the caller's user (when signed in) and a new session token to send back</summary>
		public class Call
		{
			public string UserId, NewToken;
		}

		delegate IMessage Handler(Stream body, Call call);

		readonly Store store;
		readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
		readonly Dictionary<int, Func<ApiError, IMessage>> errorMessages = new Dictionary<int, Func<ApiError, IMessage>>();
		HttpListener listener;

		public int Port { get; private set; }

		public WebApiServer(Store store)
		{
			this.store = store;
		}

		/// <summary>Answers method with handler, which reads arguments A; signedIn says whether it needs a session</summary>
		public void On<A>(int method, bool signedIn, Func<A, Call, IMessage> handler) where A : IMessage, new()
		{
			handlers[method] = (body, call) =>
			{
				if (signedIn && call.UserId == null)
					throw new ApiError(ErrorCode.AccessDenied, "Not signed in");
				return handler(MessageSerializer.Deserialize<A>(body), call);
			};
		}

		/// <summary>Gives a method's errors in another message than the usual error code and message</summary>
		public void OnError(int method, Func<ApiError, IMessage> errorMessage)
		{
			errorMessages[method] = errorMessage;
		}

		/// <summary>Listens on 127.0.0.1 at port (0 takes a free port) and answers at http://127.0.0.1:port/api</summary>
		public int Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
			return port;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Listen()
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Answer(context));
				}
			}
			catch (Exception)
			{
				// stopped
			}
		}

		void Answer(HttpListenerContext context)
		{
			MemoryStream body = new MemoryStream();
			context.Request.InputStream.CopyTo(body);
			if (body.Length == 1 && body.GetBuffer()[0] == 0)
				body.SetLength(0);
			body.Position = 0;

			int method;
			Handler handler = null;
			int.TryParse(context.Request.Url.Segments[context.Request.Url.Segments.Length - 1], out method);
			handlers.TryGetValue(method, out handler);

			Call call = new Call();
			IMessage output;
			bool ok = true;
			try
			{
				lock (store.Sync)
				{
					call.UserId = store.SessionUser(context.Request.Headers["playertoken"]);
					if (handler == null)
						throw new ApiError(ErrorCode.GeneralError, "Unknown method " + method);
					output = handler(body, call);
				}
			}
			catch (Exception e)
			{
				ApiError error = e as ApiError ?? new ApiError(ErrorCode.GeneralError, e.Message);
				Func<ApiError, IMessage> errorMessage;
				output = errorMessages.TryGetValue(method, out errorMessage) ? errorMessage(error)
					: new PlayerIOChannel.ConnectError { ErrorCode = (int)error.Code, Message = error.Message };
				ok = false;
			}

			MemoryStream answer = new MemoryStream();
			if (call.NewToken == null)
				answer.WriteByte(0);
			else
			{
				byte[] token = Encoding.UTF8.GetBytes(call.NewToken);
				answer.WriteByte(1);
				answer.WriteByte((byte)(token.Length >> 8));
				answer.WriteByte((byte)token.Length);
				answer.Write(token, 0, token.Length);
			}
			answer.WriteByte(ok ? (byte)1 : (byte)0);
			byte[] payload = MessageSerializer.Serialize(output);
			answer.Write(payload, 0, payload.Length);

			context.Response.ContentType = "application/octet-stream";
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer.GetBuffer(), 0, (int)answer.Length);
			context.Response.Close();
		}
	}
}
