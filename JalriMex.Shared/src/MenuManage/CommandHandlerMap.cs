using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Collections;

namespace JalriMex.Shared.MenuManage
{
    /// <summary>
    /// 命令处理器结构
    /// </summary>
    /// <remarks>
    /// 支持命令执行处理器处理菜单命令执行
    /// 支持命令更新处理器处理菜单命令的更新
    /// </remarks>
    public struct CommandHandlerInfo
    {
        /// <summary>
        /// 命令ID
        /// </summary>
        public CommandID commandID;

        /// <summary>
        /// 命令执行处理器
        /// </summary>
        public CommandHandler handler;

        /// <summary>
        /// 命令更新处理器
        /// </summary>
        public CommandHandler updateHandler;

        /// <summary>
        /// 初始化命令处理器
        /// </summary>
        /// <param name="commandID"></param>
        /// <param name="handler"></param>
        /// <param name="updateHandler"></param>
        public CommandHandlerInfo(CommandID commandID, CommandHandler handler, CommandHandler updateHandler)
        {
            this.commandID = commandID;
            this.handler = handler;
            this.updateHandler = updateHandler;
        }
    }

    /// <summary>
    /// 命令处理器映射表
    /// </summary>
    /// <remarks>
    /// 支持注册命令处理器对菜单命令的处理
    /// 支持注册命令更新处理器对菜单命令的状态改变处理
    /// 支持批量的命令及命令更新处理
    /// </remarks>
    public sealed class CommandHandlerMap
    {
        /// <summary>
        /// 命令处理哈希表
        /// </summary>
        Hashtable handlerMap = new Hashtable();

        /// <summary>
        /// 命令更新哈希表
        /// </summary>
        Hashtable updateHandlerMap = new Hashtable();

        /// <summary>
        /// 初始化
        /// </summary>
        public CommandHandlerMap() { }

        /// <summary>
        /// 批量初始化
        /// </summary>
        /// <param name="handlers"></param>
        public CommandHandlerMap(params CommandHandlerInfo[] handlers)
        {
            AddHandlers(handlers);
        }


        /// <summary>
        /// 添加命令处理器
        /// </summary>
        /// <param name="handlers"></param>
        public void AddHandlers(CommandHandlerInfo[] handlers)
        {
            foreach (CommandHandlerInfo handler in handlers)
            {
                AddHandler(handler);
            }
        }

        /// <summary>
        /// 添加单个命令处理器
        /// </summary>
        /// <param name="handler"></param>
        public void AddHandler(CommandHandlerInfo handler)
        {
            // The indexer overwrites an existing entry instead of throwing on a duplicate ID, and
            // a null handler is stored as-is.
            handlerMap[handler.commandID] = handler.handler;
            updateHandlerMap[handler.commandID] = handler.updateHandler;
        }

        /// <summary>
        /// 移除命令处理器
        /// </summary>
        /// <param name="handler"></param>
        public void RemoveHandler(CommandHandlerInfo handler)
        {
            // Only the commandID of the argument is used, so any info with the same ID removes
            // both entries.
            handlerMap.Remove(handler.commandID);
            updateHandlerMap.Remove(handler.commandID);
        }

        /// <summary>
        /// 调用命令处理器
        /// </summary>
        /// <param name="command"></param>
        public bool Invoke(MenuCommand command)
        {
            // Returns false when no handler is registered or the stored handler is null; otherwise
            // returns the handler's own result.
            if (handlerMap.Contains(command.CommandID))
            {
                CommandHandler handler = handlerMap[command.CommandID] as CommandHandler;
                if (handler != null)
                {
                    return handler(command);
                }
            }
            return false;
        }

        /// <summary>
        /// 调用命令更新处理器
        /// </summary>
        /// <param name="command"></param>
        public bool UpdateCommand(MenuCommand command)
        {
            if (updateHandlerMap.Contains(command.CommandID))
            {
                CommandHandler handler = updateHandlerMap[command.CommandID] as CommandHandler;
                if (handler != null)
                {
                    return handler(command);
                }
            }
            return false;
        }
    }
}
