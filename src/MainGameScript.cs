/*
 * Boots the game frame: Startup starts rendering, registers stages and enters the loading stage,
 * joins the frame update loop, and sets up touch input on the UI camera and canvas. Per-frame and
 * late updates then forward to touch input, the stage manager and the sound manager. Pause changes
 * are rebroadcast as a game event. Two coroutines build a length-prefixed binary frame, POST it
 * with WWW, and parse the reply's header before deserializing its body through MessageDataFactory.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GEngine.Message;
using GEngine;
using Google.Protobuf;
using IxroLia;
namespace IxroLia
{

	public class MainGameScript :  IHighUpdateListener,IUpdateListener,IDisposeData
	{
		/// <summary>
		/// Static, so the per-frame handlers and other code reach the same input, camera and canvas
		/// once Startup has set them.
		/// </summary>
		public	static DrasarioTouch touch;
		public  static UnityEngine.Camera uiCamera;
		public static	UnityEngine.Canvas canvas;
		/// <summary>
		/// Kept as fields so each coroutine can read error and bytes after yielding on its request.
		/// </summary>
		private WWW getServersListWWW=null;
		private WWW getAnnoucementWWW = null;
		private string serverUrl = "http://203.0.113.2:10100";
		public void Startup()
		{
			//初始化模块
			RenderManager.getInstance().StartUp();
			//注册所有的场景
			RegisterStages();

			// Joining the update loop makes FrameUpdate and LateUpdate run every frame from here
			// on.
			GameFrame.Instance().AddUpdateListener(this);
			touch = new DrasarioTouch();
			
			// The same camera is stored as uiCamera and registered with touch; UICanvas is found
			// as its child.
			GameObject obj = GameObject.Find("UICamera");            
            uiCamera = obj.GetComponent<Camera>();
            if (obj)
            {
                touch.AddCamera(obj.GetComponent<Camera>(), false);
            }
			canvas = obj.transform.Find("UICanvas").GetComponent<Canvas>();
		}

		//终止所有模块
		public void Terminate()
		{
			GameFrame.Instance().RemoveUpdateListener(this);
		}
		//逐帧更新
		public void FrameUpdate(float deltaTime)
		{
			// touch is set only in Startup, so the guard skips input handling until then.
			if (touch != null)
			{
				touch.Update();
			}
			// do stage frame update
			StageManager.getInstance().DoFrameUpdate(deltaTime);
		}


		public void LateUpdate()
		{
			if (touch != null)
			{
				touch.LateUpdate();
			}
			SoundManager.Instance.LateUpdate();
		}
		
		public void FixedUpdate()
		{
			
		}
		
		//注册所有的场景
		public void RegisterStages()
		{
			Debug.Log("[MainGameScript RegisterStages]");
			// The loading stage and the listed ids must all be registered before GetStage and
			// EnterStage can find them.
			StageManager.getInstance().registerStage(StageDefine.LOADING_STAGE_ID);
			StageManager.getInstance().registerStage(0);
			StageManager.getInstance().registerStage(2);
			StageManager.getInstance().registerStage(3);
			StageManager.getInstance().registerStage(4);
			LoadingStage ls = (LoadingStage)StageManager.getInstance().GetStage(StageDefine.LOADING_STAGE_ID);
			if (ls != null)
			{
				// The state is set before EnterStage so the loading stage starts in its pre-login
				// phase.
				ls.loadingState = LoadingStage.LOADING_STATE.LOADING_STATE_PRELOGIN;
				StageManager.getInstance().EnterStage(StageDefine.LOADING_STAGE_ID);
			}
		}

		public void DisposeData()
		{

		}

		/// <summary>
		/// 手机焦点监听
		/// </summary>
		/// <param name="isPause"></param>
		public void OnApplicationPause(bool isPause)
		{
			Debug.Log("onad  =============== OnApplicationPause()=> isPause:" + isPause);
			// The event carries 1 for pause and 0 for resume; only a resume triggers the SDK login
			// log.
			GameEventManager.Instance.Fire(GameEventDefine.OnApplicationPause, isPause ? 1 : 0);
			if(isPause == false)
			{
				SDKLogUtil.getInstance().LogLogin();
			}
		}

		IEnumerator LoadServerLit()
		{
			//创建一个数据包
			BaseMessage baseMsg = null;
			// Header is a 4-byte size, a 4-byte request id and a 2-byte command id, 10 bytes in
			// all.
			int headLen = 4 + 4 + 2;

			byte[] sendbuffer = new byte[65536];
			byte[] sendHeadBuffer = new byte[headLen];




			MemoryStream outStream = new MemoryStream(sendbuffer);
			// The body is written after room is left for the header, which is filled in once the
			// size is known.
			outStream.Seek(headLen, SeekOrigin.Begin);
			if (baseMsg.MessageData != null)
			{
				baseMsg.MessageData.WriteTo(outStream);
			}
			// Position after the body, so the size includes the header: a 20-byte body gives 30.
			int messageSize = (int)outStream.Position;

			int writeCursor = 0;
			writeCursor = MessageUtils.writeIntToBuffer(sendHeadBuffer, messageSize, writeCursor);
			writeCursor = MessageUtils.writeIntToBuffer(sendHeadBuffer, baseMsg.RequestId, writeCursor);
			writeCursor = MessageUtils.writeShortToBuffer(sendHeadBuffer, (short)baseMsg.CommandId, writeCursor);

			outStream.Seek(0, SeekOrigin.Begin);
			outStream.Write(sendHeadBuffer, 0, headLen);
			// Returns to the end of the frame; postData copies just those messageSize bytes out of
			// the 65536-byte buffer.
			outStream.Seek(messageSize, SeekOrigin.Begin);





			byte[] postData = new byte[messageSize];
			Array.Copy(sendbuffer, postData, messageSize);
			
			getServersListWWW = new WWW(serverUrl, postData);
			// The coroutine resumes once the POST completes, successfully or with an error.
			yield return getServersListWWW;
			if (!string.IsNullOrEmpty(getServersListWWW.error))
			{
				Logger.LogCyan("LOAD SERVER LIST:" + getServersListWWW.error);
			}

			if (getServersListWWW.isDone)
			{
				if (getServersListWWW.error != null && getServersListWWW.error.Length > 0)
				{
					Logger.LogCyan("getServersListWWW ERROR:" + getServersListWWW.error);
				}
				else
				{
					byte[] revBytes = getServersListWWW.bytes;
					int revBytesLen = revBytes.Length;

					MemoryStream memoryStream = new MemoryStream();
					memoryStream.Write(revBytes, 0, revBytesLen);
					memoryStream.Position = 0;
					// The size field counts the whole frame; subtracting 4 and then 6 below
					// removes the 10-byte header, so a size of 30 leaves a 20-byte body.
					int len = MessageUtils.readInt32FromStream(memoryStream) - 4;
					int reqId = MessageUtils.readInt32FromStream(memoryStream);
					int commandId = MessageUtils.readShortFromStream(memoryStream);


					len -= 6;
					// The command id read from the header selects both the message object and how
					// its body is deserialized.
					IGameMessage sMessage = MessageDataFactory.CreateSCMessage(commandId);
					sMessage.MessageData = MessageDataFactory.DeserializeMessageData(commandId, memoryStream, len);
					(sMessage as ITcpMessage).RequestId = reqId;
				}
			}
		}

		/// <summary>
		/// Same framing and reply parsing as LoadServerLit, using getAnnoucementWWW for the
		/// request.
		/// </summary>
		IEnumerator GetAnnoucement()
		{
			BaseMessage baseMsg = null;
			int headLen = 4 + 4 + 2;
			
			byte[] sendbuffer = new byte[65536];
			byte[] sendHeadBuffer = new byte[headLen];
			
			
			
			
			MemoryStream outStream = new MemoryStream(sendbuffer);
			outStream.Seek(headLen, SeekOrigin.Begin);
			if (baseMsg.MessageData != null)
			{
				baseMsg.MessageData.WriteTo(outStream);
			}
			int messageSize = (int)outStream.Position;
			
			int writeCursor = 0;
			writeCursor = MessageUtils.writeIntToBuffer(sendHeadBuffer, messageSize, writeCursor);
			writeCursor = MessageUtils.writeIntToBuffer(sendHeadBuffer, baseMsg.RequestId, writeCursor);
			writeCursor = MessageUtils.writeShortToBuffer(sendHeadBuffer, (short)baseMsg.CommandId, writeCursor);
			
			outStream.Seek(0, SeekOrigin.Begin);
			outStream.Write(sendHeadBuffer, 0, headLen);
			outStream.Seek(messageSize, SeekOrigin.Begin);

			byte[] postData = new byte[messageSize];
			Array.Copy(sendbuffer, postData, messageSize);
			
			getAnnoucementWWW = new WWW(serverUrl, postData);
			yield return getAnnoucementWWW;
			if (!string.IsNullOrEmpty(getAnnoucementWWW.error))
			{
				Logger.LogCyan("GetAnnoucement:" + getAnnoucementWWW.error);

			}

			if (getAnnoucementWWW.isDone)
			{
				if (getAnnoucementWWW.error != null && getAnnoucementWWW.error.Length > 0)
				{
					Logger.LogCyan("getAnnoucementWWW ERROR:" + getAnnoucementWWW.error);
				}
				else
				{
					byte[] revBytes = getAnnoucementWWW.bytes;
					int revBytesLen = revBytes.Length;

					MemoryStream memoryStream = new MemoryStream();
					memoryStream.Write(revBytes, 0, revBytesLen);
					memoryStream.Position = 0;
					int len = MessageUtils.readInt32FromStream(memoryStream) - 4;
					int reqId = MessageUtils.readInt32FromStream(memoryStream);
					int commandId = MessageUtils.readShortFromStream(memoryStream);


					len -= 6;
					IGameMessage sMessage = MessageDataFactory.CreateSCMessage(commandId);
					sMessage.MessageData = MessageDataFactory.DeserializeMessageData(commandId, memoryStream, len);
					(sMessage as ITcpMessage).RequestId = reqId;

				}
			}
		}
	} //  public class MainGameScript
} // namespace IxroLia
