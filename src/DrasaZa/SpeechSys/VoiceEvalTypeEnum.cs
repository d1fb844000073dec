using UnityEngine;

namespace DrasaZa.SpeechSys
{
    /// <summary>
    /// 测评类型
    /// </summary>
    public enum VoiceEvalTypeEnum
    {
        /// <summary>
        /// 语音评测ia_open云端中文句子模型，获取语音句子总分
        /// </summary>
        EVAL_TYPE_CLD_SENT,

        /// <summary>
        /// 语音评测ia_open云端中文单词模型，获取语音单词总分
        /// </summary>
        EVAL_TYPE_CLD_WORD,

        /// <summary>
        /// 语音评测中文句子模型，获取语音句子总分
        /// </summary>
        EVAL_TYPE_LOCAL_SENT,

        /// <summary>
        /// 语音评测中文单词模型，获取语音单词总分
        /// </summary>
        EVAL_TYPE_LOCAL_WORD,

        /// <summary>
        /// 语音听评，根据已知的lp_pred_ref参数，获取预测文本对应的语音段总分
        /// </summary>
        EVAL_TYPE_LOCAL_PRED,

        /// <summary>
        /// 含有语义信息的语音听评，用于外语口语、汉语语音听评更多信息还请咨询你们销售和接口文档
        /// </summary>
        EVAL_TYPE_CLD_PRED,

        /// <summary>
        /// 中文单字模型，用于中文文学翻译拼音测评
        /// </summary>
        EVAL_TYPE_WORD_CN,

        /// <summary>
        /// 获取语音句子总分，即将input和output结合
        /// </summary>
        EVAL_TYPE_SENT_CN
    }
}
