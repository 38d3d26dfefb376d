using System;
using System.Collections;
using System.Collections.Generic;
using Lanlezo.Core;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Posts to the game's server, whose address is a setting (this machine by default), one request at a time.
/// </summary>
public class ServerConnector
{
    public class Post
    {
        public Func<bool> checker;
    }

    public static ServerConnector singleton = new ServerConnector();

    public static string BaseUrl { get; set; } = "http://127.0.0.1:8792/";

    /// <summary>
    /// The request in flight: its checker is true until the answer is in.
    /// </summary>
    public Post currentPost;

    /// <summary>
    /// The files being applied from an answer while another request is in flight.
    /// </summary>
    private readonly Stack<string[]> _files = new Stack<string[]>();

    public void PushFiles(string[] files) => _files.Push(files);

    public void PopFiles() => _files.Pop();

    /// <summary>
    /// Runs the routine on the app's coroutine host.
    /// </summary>
    public static void THREAD_ACTION_DEFERRED(IEnumerator routine) => App.Coroutine(routine);

    public static IEnumerator C_POST(string path, object body, Action<bool, string> callback)
    {
        var request = UnityWebRequest.Post(BaseUrl + path, body == null ? "" : JsonUtility.ToJson(body));
        var post = singleton.currentPost = new Post { checker = () => !request.isDone };
        yield return request.SendWebRequest();
        if (singleton.currentPost == post)
            singleton.currentPost = null;
        callback?.Invoke(string.IsNullOrEmpty(request.error), request.downloadHandler.text);
        request.Dispose();
    }
}
